using UnityEngine;

/// <summary>
/// The scene's controller: holds both players and whose turn it is, and passes clicks and button
/// presses on to the board and the UI.
/// </summary>
public class GameLoop : MonoBehaviour
{
    public Board board;
    public GameUI gameUI;
    public GameObject spawnPoint;
    public int startingGold;
    private Player player1;
    private Player player2;
    private Player activePlayer;
    private static GameLoop instance;

    public static GameLoop getInstance()
    {
        return instance;
    }

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        player1 = new Player(startingGold, 1);
        player2 = new Player(startingGold, -1);

        // CreatePiece gives the spawn to the active player, and the players face each other.
        activePlayer = player1;
        CreateSpawn(3, 0);
        activePlayer = player2;
        CreateSpawn(3, 6);
        activePlayer = player1;

        gameUI.SetPlayer(1);
        UpdatePlayerGold();
        gameUI.SetPhase(0);
        gameUI.HideBannerText();
        Announcer.instance.PlayStart();
    }

    private void CreateSpawn(int x, int y)
    {
        GameObject spawn = Instantiate(spawnPoint);
        board.CreatePiece(spawn.GetComponent<Piece>(), x, y);
    }

    public Player GetActivePlayer()
    {
        return activePlayer;
    }

    public void Act(int x, int y)
    {
        board.Act(x, y);
    }

    public void ChangePhase()
    {
        board.ChangePhase();
    }

    public void ResetSquares()
    {
        board.ResetSquares();
    }

    public void UpdatePlayerGold()
    {
        gameUI.SetPlayerGold(player1.Gold, player2.Gold);
    }

    public void ChangeTurn()
    {
        activePlayer.ResetPiecesMoved();
        activePlayer = activePlayer == player1 ? player2 : player1;
        activePlayer.GenerateIncome();

        int playerNum = activePlayer == player1 ? 1 : 2;
        UpdatePlayerGold();
        gameUI.SetPlayer(playerNum);
        Announcer.instance.PlayMove(playerNum);
    }

    /// <summary>
    /// The owner drops the taken piece; losing the last spawn ends the game.
    /// </summary>
    public void TakePiece(Piece piece)
    {
        Player owner = player1.OwnsPiece(piece) ? player1 : player2;
        owner.RemovePiece(piece);
        if (owner.PlayerDefeated())
        {
            owner.RemovePieces();
            Announcer.instance.PlayOver();
            gameUI.ShowBannerText((owner == player1 ? "Player 2" : "Player 1") + " wins");
        }
    }
}
