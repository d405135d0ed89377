/*
 * A piece that moves and attacks one square in any of the eight directions. The attack list holds
 * the same offsets in another order, which changes nothing since Board checks each separately.
 */
using System.Collections.Generic;
using UnityEngine;

public class Octopleb : Piece
{
    // Start is called before the first frame update
    void Start()
    {
        moves = new List<Move>();
        attack = new List<Move>();
        moves.Add(UP);
        moves.Add(LEFT);
        moves.Add(RIGHT);
        moves.Add(DOWN);
        moves.Add(DIAGRIGHT);
        moves.Add(DIAGLEFT);
        moves.Add(BACKDIAGRIGHT);
        moves.Add(BACKDIAGLEFT);

        attack.Add(UP);
        attack.Add(LEFT);
        attack.Add(DOWN);
        attack.Add(RIGHT);
        attack.Add(DIAGRIGHT);
        attack.Add(DIAGLEFT);
        attack.Add(BACKDIAGRIGHT);
        attack.Add(BACKDIAGLEFT);
    }

}
