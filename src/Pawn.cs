/*
 * A piece that moves and attacks one square straight up, down, left or right, never diagonally.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pawn : Piece
{
    void Start()
    {
        moves = new List<Move>();
        attack = new List<Move>();
        moves.Add(UP);
        moves.Add(DOWN);
        moves.Add(LEFT);
        moves.Add(RIGHT);

        attack.Add(UP);
        attack.Add(DOWN);
        attack.Add(LEFT);
        attack.Add(RIGHT);

    }

   
}
