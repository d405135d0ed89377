// The host's part: loads the scene on the engine stand-in, turns typed commands into the player's
// clicks, runs the frames and draws the screen as text.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

Scene scene = Scene.Load();
Engine.RunFrame(Scene.FrameTime);
Draw();
string line;
while ((line = Console.ReadLine()) != null)
{
    if (!scene.Command(line))
    {
        Console.WriteLine("Commands: X Y clicks the square at column X, row Y; next ends the phase; "
            + "pawn, fly, eye, octo or arm buys while the buy menu is shown; key shows the key.");
        continue;
    }
    // Glides take half a second and splats 0.8: the screen shows the splat, then it goes.
    scene.Run(0.6f);
    Draw();
    scene.Run(0.4f);
}

// Tiles: + green, x red, * yellow. A piece's letter, with ~ when it is greyed; # a splat.
void Draw()
{
    Dictionary<(int, int), char> tiles = new Dictionary<(int, int), char>();
    Dictionary<(int, int), string> sprites = new Dictionary<(int, int), string>();
    foreach (SpriteRenderer renderer in Object.FindObjectsOfType<SpriteRenderer>())
    {
        (int, int) at = ((int)MathF.Round(renderer.transform.position.x), (int)MathF.Round(renderer.transform.position.y));
        if (renderer.sprite == null)
        {
            tiles[at] = renderer.color == Color.green ? '+' : renderer.color == Color.red ? 'x' : renderer.color == Color.yellow ? '*' : '.';
        }
        else
        {
            sprites[at] = sprites.GetValueOrDefault(at, "") + renderer.sprite.name + (renderer.color == new Color(1, 1, 1) ? "" : "~");
        }
    }
    IEnumerable<int> columns = Enumerable.Range(0, 7);
    Console.WriteLine("   " + string.Join("", columns.Select(x => x + "    ")));
    for (int y = 6; y >= 0; y--)
    {
        Console.WriteLine(y + " " + string.Join(" ", columns.Select(x => tiles.GetValueOrDefault((x, y), ' ') + sprites.GetValueOrDefault((x, y), "").PadRight(3))));
    }
    foreach (Image image in Object.FindObjectsOfType<Image>().Where(image => image.enabled))
    {
        Console.WriteLine("[" + image.gameObject.name + "]");
    }
    foreach (Text text in Object.FindObjectsOfType<Text>().Where(text => text.enabled))
    {
        Console.WriteLine(text.gameObject.name + ": " + text.text);
    }
}
