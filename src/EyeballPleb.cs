/*
 * A piece that moves and attacks exactly two squares straight up, down, left or right, passing
 * over anything between.
 */
using System.Collections.Generic;
using UnityEngine;

public class EyeballPleb : Piece
{
    // Start is called before the first frame update
    void Start()
    {
        moves = new List<Move>();
        attack = new List<Move>();
        moves.Add(UP2);
        moves.Add(RIGHT2);
        moves.Add(LEFT2);
        moves.Add(DOWN2);

        attack.Add(UP2);
        attack.Add(RIGHT2);
        attack.Add(LEFT2);
        attack.Add(DOWN2);
    }
}
