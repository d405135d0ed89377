/*
 * A piece that steps one square orthogonally and never attacks. It keeps the index of the piece
 * bought for it and spins ten degrees every tenth of a second while it exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnPoint : Piece
{
    // Start is called before the first frame update
    public int pieceToSpawn = 0; //Index of dropdown chosen
    /// <summary>
    /// Board instantiates pieces[pieceToSpawn], so this array must follow the buy menu's prefab
    /// order.
    /// </summary>
    public GameObject[] pieces;
    void Start()
    {
        moves = new List<Move>();
        moves.Add(UP);
        moves.Add(LEFT);
        moves.Add(RIGHT);
        moves.Add(DOWN);

        StartCoroutine(Animate());
    }

    public void SelectPiece()
    {
    }

    private IEnumerator Animate()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            transform.RotateAround(transform.position, transform.forward, -10f);
        }
    }

}
