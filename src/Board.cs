/*
 * Holds a 7 by 7 grid of pieces with a matching grid of clickable squares, and runs each turn as a
 * move phase followed by a buy phase. Square colours double as state: ShowMoves and ShowSpawns
 * paint green and red, and Act reads those colours to decide whether a click moves, captures,
 * selects or places a piece. selectedPiece carries the choice between clicks, and ResetSquares
 * clears it together with the colours. ChangePhase switches phases, and leaving the buy phase
 * refunds any pending purchase before GameLoop hands over the turn.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Purpose:
/// Represents game board state, controls piece moving, creation, king moving and game ending
/// </summary>
public class Board : MonoBehaviour
{

    /// <summary>
    /// Indexed [x, y] with both values from 0 to 6, and a null entry is an empty cell.
    /// </summary>
    public Piece[,] board = new Piece[7, 7];
    public GameObject square;
    private Square[,] squares = new Square[7, 7];
    private Piece selectedPiece;
    private BuyMenu buyMenu;
    private TurnPhase turnPhase;

    /// <summary>
    /// MOVE is the enum default, so a new board starts in the move phase.
    /// </summary>
    private enum TurnPhase { MOVE, BUY }
    // Start is called before the first frame update
    void Start()
    {
        // Each square's world position equals its grid indices, so point (x, y) is cell [x, y],
        // which Piece.UpdateDisplay and Piece's slide rely on.
        for (int x = 0; x < 7; x++)
        {
            for (int y = 0; y < 7; y++)
            {
                Vector3 pos = new Vector3(x, y, 0);
                GameObject newSquare = Instantiate(square, pos, Quaternion.identity, transform);
                newSquare.GetComponent<Square>().SetPosition(x, y);
                squares[x, y] = newSquare.GetComponent<Square>();
            }
        }
        // Needs an object tagged BuyMenu in the scene when the board starts.
        buyMenu = GameObject.FindGameObjectWithTag("BuyMenu").GetComponent<BuyMenu>();
    }

    public void ChangeColour(int x, int y, Color color)
    {
        // Out-of-range coordinates are ignored, so callers may pass offsets that fall off the
        // board.
        if ((x < squares.GetLength(0))
            && y < squares.GetLength(1)
            && x >= 0
            && y >= 0)
        {
            squares[x, y].ChangeColour(color);
        }
    }

    /// <summary>
    /// The order of checks matters: a highlight wins over the piece on that square, so a red square
    /// is a capture rather than a selection. Clicking the selected piece again on its yellow square
    /// reaches the deselect branch.
    /// </summary>
    public void Act(int xPos, int yPos)
    {
        //x,y reflect the square selected
        switch (turnPhase)
        {
            case TurnPhase.MOVE:
                if (squares[xPos, yPos].GetColour() == Color.green)
                {
                    MovePiece(xPos, yPos);

                }
                else if (squares[xPos, yPos].GetColour() == Color.red)
                {
                    // GameLoop is told about the capture before Take destroys the piece. MovePiece
                    // then overwrites this cell with the mover.
                    GameLoop.getInstance().TakePiece(board[xPos, yPos]);
                    board[xPos, yPos].Take();
                    MovePiece(xPos, yPos);
                }
                else if (board[xPos, yPos] != null)
                {
                    if (board[xPos, yPos] == selectedPiece)
                    {
                        ResetSquares();

                    }
                    else if (GameLoop.getInstance().GetActivePlayer().OwnsPiece(board[xPos, yPos]))
                    {
                        // Only the active player's pieces can be selected, so clicking an
                        // uncoloured enemy piece does nothing.
                        ShowMoves(xPos, yPos);
                    }
                    
                }
                break;

            case TurnPhase.BUY:
                // The buy menu closes only once a piece is paid for, so an open menu places nothing.
                if (squares[xPos, yPos].GetColour() == Color.green && !buyMenu.menu.activeSelf)
                {
                    
                    // Spawns the prefab at the spawn point's chosen index. CreatePiece then places
                    // it on the clicked cell.
                    GameObject newPiece = Instantiate(((SpawnPoint)selectedPiece).pieces[((SpawnPoint)selectedPiece).pieceToSpawn]);
                    CreatePiece(newPiece.GetComponent<Piece>(), xPos, yPos);
                    ResetSquares();
                
                }else if(selectedPiece == null && board[xPos,yPos] != null && board[xPos, yPos] is SpawnPoint)
                {
                    
                    // A spawn point that has already moved this turn cannot buy. On a valid click,
                    // its empty neighbours turn green and the menu opens for it.
                    if(!board[xPos,yPos].Moved && GameLoop.getInstance().GetActivePlayer().OwnsPiece(board[xPos, yPos]))
                    {
                        ShowSpawns(xPos, yPos);
                        selectedPiece = board[xPos, yPos];
                        buyMenu.Enable((SpawnPoint)selectedPiece);
                    }
                }
                else
                {
                    // Any other click, including a green square while the menu is still open,
                    // cancels the selection. Gold comes back only if it had already been paid.
                    RefundPiece();
                }
                break;
        }


    }

    public void MovePiece(int x, int y)
    {
        // Needs selectedPiece, which in the move phase only ShowMoves sets. The piece's own
        // coordinates still hold its old cell here.
        board[selectedPiece.xPos, selectedPiece.yPos] = null;

        board[x, y] = selectedPiece;
        // Piece.MovePiece sets Moved, which keeps the piece unselectable until
        // Player.ResetPiecesMoved clears it.
        selectedPiece.MovePiece(x, y);
        ResetSquares();
    }

    private void ShowMoves(int xPos, int yPos)
    {
        ResetSquares();

        // A piece that has already moved gets no highlight and is not selected, but the grid is
        // still cleared.
        if (!board[xPos, yPos].Moved)
        {
            ChangeColour(xPos, yPos, Color.yellow);
            selectedPiece = board[xPos, yPos];
            List<Move> moves = board[xPos, yPos].GetMoves();
            // The owner's modifier flips every offset. With -1, UP (0, 1) from (3, 3) lands on (3,
            // 2).
            int moveModifier = GameLoop.getInstance().GetActivePlayer().GetMoveModifier();
            foreach (Move move in moves)
            {
                int teamMoveX = xPos + (move.x * moveModifier);
                int teamMoveY = yPos + (move.y * moveModifier);
                if (teamMoveX < board.GetLength(0)
                    && teamMoveX >= 0
                    && teamMoveY < board.GetLength(1)
                    && teamMoveY >= 0
                    && board[teamMoveX, teamMoveY] == null)
                {
                    // A move target must be empty, and only the target is checked.
                    ChangeColour(teamMoveX, teamMoveY, Color.green);
                }
            }

            /*
             * Spawns can't attack, thus ignore enemy attacks square colour
             */
            if (!(selectedPiece is SpawnPoint))
            {
                // An attack target must hold a piece the active player does not own. Act treats
                // the red colour as a capture.
                List<Move> attacks = board[xPos, yPos].GetAttacks();

                foreach (Move attack in attacks)
                {
                    int teamMoveX = xPos + (attack.x * moveModifier);
                    int teamMoveY = yPos + (attack.y * moveModifier);
                    if (teamMoveX < board.GetLength(0)
                       && teamMoveX >= 0
                       && teamMoveY < board.GetLength(1)
                       && teamMoveY >= 0
                       && board[teamMoveX, teamMoveY] != null
                       && !GameLoop.getInstance().GetActivePlayer().OwnsPiece(board[teamMoveX, teamMoveY]))
                    {
                        ChangeColour(teamMoveX, teamMoveY, Color.red);
                    }
                }
            }
        }
    }

    public void CreatePiece(Piece newPiece, int x, int y)
    {
        // Sets the cell and the piece's coordinates before UpdateDisplay, which positions the
        // object from those coordinates.
        board[x, y] = newPiece;
        newPiece.xPos = x;
        newPiece.yPos = y;
        newPiece.UpdateDisplay();

        // The new piece joins the active player, and AddPiece swaps its sprite for a side whose
        // modifier is -1.
        GameLoop.getInstance().GetActivePlayer().AddPiece(newPiece);
    }

    private void ShowSpawns(int xPos, int yPos)
    {
        ResetSquares();

        ChangeColour(xPos, yPos, Color.yellow);
        // Only empty, on-board orthogonal neighbours turn green. A corner spawn whose two
        // neighbours are filled has nowhere to place a piece.
        if (xPos + 1 < squares.GetLength(0))
        {
            if (board[xPos + 1, yPos] == null)
            {
                ChangeColour(xPos + 1, yPos, Color.green);
            }
        }
        if (xPos - 1 >= 0)
        {
            if (board[xPos - 1, yPos] == null)
            {
                ChangeColour(xPos - 1, yPos, Color.green);
            }
        }
        if (yPos + 1 < squares.GetLength(1))
        {
            if (board[xPos, yPos + 1] == null)
            {
                ChangeColour(xPos, yPos + 1, Color.green);
            }
        }
        if (yPos - 1 >= 0)
        {
            if (board[xPos, yPos - 1] == null)
            {
                ChangeColour(xPos, yPos - 1, Color.green);
            }
        }

    }


    //Public because called in game loop
    public void ResetSquares()
    {
        // Every caller that blanks the grid also drops the selection, keeping highlights and
        // selection together.
        selectedPiece = null;
        for (int x = 0; x < 7; x++)
        {
            for (int y = 0; y < 7; y++)
            {
                ChangeColour(x, y, Color.black);
            }
        }
    }

    public void ChangePhase()
    {
        switch (turnPhase)
        {
            case TurnPhase.MOVE:
                ResetSquares();
                buyMenu.Disable();
                turnPhase = TurnPhase.BUY;
                Announcer.instance.PlayBuy();
                break;
            case TurnPhase.BUY:
                // RefundPiece must run before ResetSquares, because ResetSquares nulls
                // selectedPiece, which RefundPiece needs to find what was bought.
                RefundPiece();
                ResetSquares();
                buyMenu.Disable();


                GameLoop.getInstance().ChangeTurn();
                turnPhase = TurnPhase.MOVE;
                break;
        }
    }

    public void RefundPiece()
    {
        // Null means no purchase is pending, so nothing is refunded and the menu is left alone.
        if(selectedPiece != null)
        {
            // Pays back the cost of the piece chosen in the menu, which SetPiece took earlier when
            // it closed the menu; while the menu is open nothing was paid.
            if(!buyMenu.menu.activeSelf)
            {
                int pieceIndex = ((SpawnPoint)selectedPiece).pieceToSpawn;
                // For example, with pieceToSpawn 2 and that prefab costing 3, the player's gold
                // rises by 3 and the display refreshes.
                GameLoop.getInstance().GetActivePlayer().Gold += ((SpawnPoint)selectedPiece).pieces[pieceIndex].GetComponent<Piece>().cost;
                GameLoop.getInstance().UpdatePlayerGold();
            }
            // Disable also resets the squares, and closes the menu so nothing is paid after the cancel.
            buyMenu.Disable();
        }
    }


}
