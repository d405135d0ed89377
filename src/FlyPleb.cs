/*
 * A piece limited to the four diagonal squares one step away, with identical move and attack
 * lists, so it captures wherever it could move.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlyPleb : Piece
{
    // Start is called before the first frame update
    void Start()
    {
        moves = new List<Move>();
        attack = new List<Move>();
        moves.Add(DIAGRIGHT);
        moves.Add(DIAGLEFT);
        moves.Add(BACKDIAGRIGHT);
        moves.Add(BACKDIAGLEFT);


        attack.Add(DIAGRIGHT);
        attack.Add(DIAGLEFT);
        attack.Add(BACKDIAGRIGHT);
        attack.Add(BACKDIAGLEFT);
    }
}
