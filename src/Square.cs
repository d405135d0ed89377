using UnityEngine;

/// <summary>
/// Attached to each box prefab, allows interpretation of click responsibility
/// </summary>
public class Square : MonoBehaviour
{
    int xPos;
    int yPos;

    SpriteRenderer sr;

    // Start is called before the first frame update

    private void Start()
    {
        // The child canvas needs the main camera to receive clicks on this square.
        GetComponentInChildren<Canvas>().worldCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        sr = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Forwards the click with this square's grid coordinates, which SetPosition must set first.
    /// </summary>
    public void Clicked()
    {
        GameLoop.getInstance().Act(xPos, yPos);
    }

    public void SetPosition(int x, int y)
    {
        this.xPos = x;
        this.yPos = y;
    }

    public void ChangeColour(Color color)
    {
        sr.color = color;
    }

    /// <summary>
    /// Board reads state from this colour, so colours must be set exactly, not tinted.
    /// </summary>
    public Color GetColour()
    {
        return sr.color;
    }
}
