/*
 * Tracks one side's pieces, its spawn points as a separate subset, its gold, and a move modifier
 * that flips piece offsets. Board uses OwnsPiece to decide what may be selected or attacked.
 * PlayerDefeated reports a loss once no spawn points remain, and GenerateIncome pays gold for each
 * spawn point by its row. ResetPiecesMoved clears Moved and restores colour on every owned piece.
 */
using System.Collections.Generic;

public class Player
{
    private List<Piece> pieces;
    private List<SpawnPoint> spawns;
    public int Gold { get; set; }
    private int moveModifier;

    public Player(int gold, int moveModifier)
    {
        this.Gold = gold;
        this.moveModifier = moveModifier;
        pieces = new List<Piece>();
        spawns = new List<SpawnPoint>();
    }

    public void AddPiece(Piece newPiece)
    {
        pieces.Add(newPiece);
        if (newPiece is SpawnPoint)
        {
            spawns.Add((SpawnPoint)newPiece);
        }

        // The side built with modifier -1 shows alternate sprites, and the modifier never changes
        // after construction.
        if(moveModifier == -1)
        {
            newPiece.SwapSprite();
        }
    }

    public void RemovePiece(Piece piece)
    {
        // A piece held in neither list is ignored.
        if (pieces.Contains(piece))
        {
            pieces.Remove(piece);
        }

        if(piece is SpawnPoint)
        {
            spawns.Remove((SpawnPoint)piece);
        }
    }

    public void RemovePieces()
    {
        // The lists are emptied only after the loop has destroyed each piece, not during it.
        foreach(Piece piece in pieces)
        {
            piece.Take();
        }

        pieces.Clear();
        spawns.Clear();
    }

    public bool OwnsPiece(Piece piece)
    {
        return pieces.Contains(piece);
    }

    public void ResetPiecesMoved()
    {
        foreach(Piece piece in pieces)
        {
            piece.Moved = false;
            piece.ResetColor();
        }
    }

    public bool PlayerDefeated()
    {
        //Eyeballs not a goal; dead king = game end
        if(spawns.Count == 0)
        {
            return true;
        }
        return false;
    }

    public int GetMoveModifier()
    {
        return moveModifier;
    }

    public void GenerateIncome()
    {
        if(spawns.Count > 0)
        {
            foreach(SpawnPoint spawn in spawns)
            {
                // Rows pay more toward the middle: rows 0 and 6 give 1, and row 3 gives 4. Spawns
                // on rows 1 and 3 add 2 + 4 = 6. Any other row adds nothing.
                switch (spawn.yPos)
                {
                    case 0:
                        Gold += 1;
                        break;
                    case 1:
                        Gold += 2;
                        break;
                    case 2:
                        Gold += 3;
                        break;
                    case 3:
                        Gold += 4;
                        break;
                    case 4:
                        Gold += 3;
                        break;
                    case 5:
                        Gold += 2;
                        break;
                    case 6:
                        Gold += 1;
                        break;
                    
                }
            }
        }

       
        
    }
}
