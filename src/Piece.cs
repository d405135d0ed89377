/*
 * Base for every board piece. Subclasses fill the move and attack offset lists in Start, and Board
 * adds each offset, scaled by the owner's move modifier, to xPos and yPos. Moved stops a second
 * action in a turn, and the sprite colour follows it: gray once a slide ends, white again after
 * ResetColor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Piece : MonoBehaviour
{
    public Sprite alternate;
    protected int playerNum;
    public int cost = 1;
    /// <summary>
    /// Null until a subclass's Start fills it. SpawnPoint's Start never assigns attack, and Board
    /// skips attacks for spawn points.
    /// </summary>
    protected List<Move> moves;
    protected List<Move> attack;

    public GameObject deathSplat;

    /// <summary>
    /// Offsets are (x, y) grid steps with positive y upward, applied before the move modifier flips
    /// them.
    /// </summary>
    protected static readonly Move UP = new Move(0, 1);
    protected static readonly Move DOWN = new Move(0, -1);
    protected static readonly Move RIGHT = new Move(1, 0);
    protected static readonly Move LEFT = new Move(-1, 0);

    protected static readonly Move UP2 = new Move(0, 2);
    protected static readonly Move DOWN2 = new Move(0, -2);
    protected static readonly Move RIGHT2 = new Move(2, 0);
    protected static readonly Move LEFT2 = new Move(-2, 0);


    protected static readonly Move DIAGRIGHT = new Move(1, 1);
    protected static readonly Move DIAGLEFT = new Move(-1, 1);
    protected static readonly Move BACKDIAGRIGHT = new Move(1, -1);
    protected static readonly Move BACKDIAGLEFT = new Move(-1, -1);

    protected static readonly Move DIAGRIGHT2 = new Move(2, 2);
    protected static readonly Move DIAGLEFT2 = new Move(-2, 2);
    protected static readonly Move BACKDIAGRIGHT2 = new Move(2, -2);
    protected static readonly Move BACKDIAGLEFT2 = new Move(-2, -2);
    public int xPos { get; set; }
    public int yPos { get; set; }
    public bool Moved { get; set; }

    public List<Move> GetMoves() { return moves; }
    public List<Move> GetAttacks() { return attack; }

    public void MovePiece(int x, int y)
    {
        // The logical position changes at once while the sprite slides later, so board lookups see
        // the new cell immediately.
        Moved = true;
        xPos = x;
        yPos = y;
        StartCoroutine(Move(x, y));
    }

    public void ResetColor()
    {
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
    }

    private IEnumerator Move(int x, int y)
    {
        float fracJourney = 0;
        float speed = 2.0f;
        Vector3 startPos = transform.position;
        Vector3 targetPos = new Vector3(x, y);

        // At speed 2 the slide takes about half a second. fracJourney can pass 1 on the last
        // frame, but Lerp clamps it so the sprite stops on the target.
        while (fracJourney < 1)
        {
            fracJourney += Time.deltaTime*speed;
            transform.position = Vector3.Lerp(startPos, targetPos, fracJourney);
            yield return null;
        }

        // Grays the sprite once it arrives, and ResetColor restores white.
        GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f);

    }

    public void UpdateDisplay()
    {
        transform.position = new Vector3(xPos, yPos, 0);
    }

    public void Take()
    {
        // Destroy takes effect at the end of the frame, so the transform can still place the
        // splat.
        Destroy(gameObject);
        Instantiate(deathSplat, transform.position, Quaternion.identity);
    }

    public void SwapSprite()
    {
        GetComponent<SpriteRenderer>().sprite = alternate;
    }

}
