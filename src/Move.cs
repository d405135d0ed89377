/// <summary>
/// A board offset, written for player 1; Board scales it by the owner's move modifier.
/// </summary>
public class Move
{
    public int x;
    public int y;

    public Move(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}
