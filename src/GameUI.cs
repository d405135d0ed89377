/*
 * Shows the turn state: a row of phase highlights with one lit at a time, both players' gold, the
 * active player's name and colour, a banner message and a key panel. NextPhase advances the game
 * through GameLoop and then moves the lit highlight, keeping the two in step when phases change
 * through it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    public int phaseCounter;
    public Image[] phaseHighlights;
    public Text player1Gold;
    public Text player2Gold;
    public Text activePlayer;
    public Text bannerText;

    public GameObject key;
    public void SetPhase(int index)
    {
        // Turns off the lit highlight before lighting the new one, and index must lie within
        // phaseHighlights.
        phaseHighlights[phaseCounter].enabled = false;
        phaseCounter = index;
        phaseHighlights[phaseCounter].enabled = true;
    }

    public void NextPhase()
    {


        GameLoop.getInstance().ChangePhase();

        phaseHighlights[phaseCounter].enabled = false;
        phaseCounter++;
        // Wraps around, so with two highlights the counter runs 0, 1, 0.
        if (phaseCounter >= phaseHighlights.Length)
        {
            phaseCounter = 0;
        }

        phaseHighlights[phaseCounter].enabled = true;
    }

    public void SetPlayerGold(int p1, int p2)
    {
        player1Gold.text = p1 + "";
        player2Gold.text = p2 + "";
    }


    public void SetPlayer(int playerIndex)
    {
        // Any index other than 1 shows Player 2.
        if (playerIndex == 1)
        {
            activePlayer.text = "Player 1";
            activePlayer.color = Color.green;
        }
        else
        {
            activePlayer.text = "Player 2";
            activePlayer.color = Color.magenta;
        }
    }

    public void ShowBannerText(string displayText)
    {
        bannerText.enabled = true;
        bannerText.text = displayText;
    }

    public void HideBannerText()
    {
        bannerText.enabled = false;
    }

    public void ShowKey()
    {
        key.SetActive(true);
    }
}
