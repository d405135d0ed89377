/*
 * Opens a piece menu for one spawn point and charges the active player when a piece button is
 * pressed. The buttons map to indices 0 to 4, and a paid choice closes the menu, which Board reads
 * as ready to place.
 */
using UnityEngine;

public class BuyMenu : MonoBehaviour
{
    private SpawnPoint currentSpawn;
    public GameObject menu;
    public GameObject[] piecePreFabs;
    // Start is called before the first frame update

    public void Start()
    {
        menu.SetActive(false);
    }

    public void Enable(SpawnPoint spawn)
    {
        this.currentSpawn = spawn;
        menu.SetActive(true);
    }

    public void Disable()
    {
        GameLoop.getInstance().ResetSquares();
        menu.SetActive(false);
    }

    public void PawnSelected()
    {
        SetPiece(0);
    }

    public void FlySelected()
    {
        SetPiece(1);
    }

    public void EyeSelected()
    {
        SetPiece(2);
    }

    public void OctoSelected()
    {
        SetPiece(3);
    }

    public void ArmSelected()
    {
        SetPiece(4);
    }

    /// <summary>
    /// The cost is read from this menu's piecePreFabs, while Board spawns from the spawn point's
    /// pieces at the same index. Too little gold leaves the menu open. With 5 gold and cost 3, gold
    /// drops to 2.
    /// </summary>
    private void SetPiece(int index)
    {
        Player activePlayer = GameLoop.getInstance().GetActivePlayer();
        int cost = piecePreFabs[index].GetComponent<Piece>().cost;
        if(activePlayer.Gold >= cost)
        {
            currentSpawn.pieceToSpawn = index;
            activePlayer.Gold -= cost;
            menu.SetActive(false);
            GameLoop.getInstance().UpdatePlayerGold();
        }
    }
}
