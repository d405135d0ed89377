/*
 * Plays one-shot sound cues for moves, buying, game start and game end through the AudioSource on
 * the same object. The first instance to start becomes a static reference that Board calls.
 */
using UnityEngine;

public class Announcer : MonoBehaviour
{
    public AudioClip player1Move;
    public AudioClip player2Move;
    public AudioClip playerBuy;
    public AudioClip gameStart;
    public AudioClip gameOver;
    private AudioSource audioSource;
    public static Announcer instance;

    public void Start()
    {
        audioSource = GetComponent<AudioSource>();
        if(instance != null)
        {
            // A later Announcer removes only this component, not its GameObject, so the first
            // instance stays the shared one.
            Destroy(this);
            return;
        }
        instance = this;
    }

    public void PlayMove(int playerNum)
    {
        // Player numbers other than 1 or 2 play nothing.
        if(playerNum == 1)
        {
            audioSource.PlayOneShot(player1Move);
        }else if (playerNum == 2)
        {
            audioSource.PlayOneShot(player2Move);
        }

    }

    public void PlayBuy()
    {
        audioSource.PlayOneShot(playerBuy);
    }

    public void PlayStart()
    {
        audioSource.PlayOneShot(gameStart);
    }

    public void PlayOver()
    {
        audioSource.PlayOneShot(gameOver);
    }
}
