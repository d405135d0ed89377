/*
 * A piece whose Start fills both lists with all eight directions at distances one and two, so it
 * can move to or attack up to sixteen squares around it. Board checks only each target square, not
 * the squares between, so two-step moves pass over any piece in the way.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArmPleb : Piece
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
        moves.Add(BACKDIAGLEFT2);
        moves.Add(DIAGRIGHT2);
        moves.Add(DIAGLEFT2);
        moves.Add(BACKDIAGRIGHT2);

        attack.Add(UP2);
        attack.Add(RIGHT2);
        attack.Add(LEFT2);
        attack.Add(DOWN2);
        attack.Add(BACKDIAGLEFT2);
        attack.Add(DIAGRIGHT2);
        attack.Add(DIAGLEFT2);
        attack.Add(BACKDIAGRIGHT2);

        // Listing order has no effect, since Board tests each offset on its own.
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
