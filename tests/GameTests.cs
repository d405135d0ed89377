using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scene as the program does: typed commands, then a second of frames each.
/// </summary>
public class GameTests
{
    // Player 1 buys an eyeball beside the spawn and player 2 a pawn, then the eyeball moves up to
    // (3, 3): player 2's move phase follows.
    private static readonly string[] Opening =
    {
        "next", "3 0", "eye", "3 1", "next",
        "next", "3 6", "pawn", "3 5", "next",
        "3 1", "3 3", "next", "next",
    };

    private readonly StringWriter output = new StringWriter();
    private readonly Scene scene;

    public GameTests()
    {
        // Console output is captured so the "(sound)" lines can be asserted.
        Console.SetOut(output);
        scene = Scene.Load();
        // One frame runs every new behaviour's Awake and Start, so GameLoop.Start has placed both
        // spawns and set the gold before a test begins.
        Engine.RunFrame(Scene.FrameTime);
    }

    private void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.True(scene.Command(command), command);
            // A full second lets each half-second glide and each splat finish before the next
            // command.
            scene.Run(1);
        }
    }

    private Piece At(int x, int y)
    {
        return scene.board.board[x, y];
    }

    private Color Tile(int x, int y)
    {
        return Object.FindObjectsOfType<Square>().Single(s => s.transform.position == new Vector3(x, y)).GetColour();
    }

    private Player Active()
    {
        return GameLoop.getInstance().GetActivePlayer();
    }

    private string Gold()
    {
        return scene.gameUI.player1Gold.text + " " + scene.gameUI.player2Gold.text;
    }

    [Fact]
    public void StartsWithBothSpawnsAndPlayer1Active()
    {
        Assert.IsType<SpawnPoint>(At(3, 0));
        Assert.IsType<SpawnPoint>(At(3, 6));
        Assert.True(Active().OwnsPiece(At(3, 0)));
        Assert.Equal("k", At(3, 6).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Player 1", scene.gameUI.activePlayer.text);
        Assert.Equal("3 3", Gold());
        Assert.True(scene.gameUI.phaseHighlights[0].enabled);
        Assert.False(scene.gameUI.phaseHighlights[1].enabled);
        Assert.False(scene.gameUI.bannerText.enabled);
        Assert.Contains("(sound) game start", output.ToString());
    }

    [Fact]
    public void SelectingShowsTheMovesAndClickingAgainClears()
    {
        Play(Opening);
        Play("3 5");
        Assert.Equal(Color.yellow, Tile(3, 5));
        // (3, 6) is player 2's own spawn: within reach, yet not red.
        Assert.Equal(new[] { Color.green, Color.green, Color.green, Color.black }, new[] { Tile(3, 4), Tile(2, 5), Tile(4, 5), Tile(3, 6) });
        // (3, 3) holds player 1's eyeball two rows away, beyond the pawn's one-step reach, so it
        // is not red.
        Assert.Equal(Color.black, Tile(3, 3));

        Play("3 5");
        Assert.All(Object.FindObjectsOfType<Square>(), s => Assert.Equal(Color.black, s.GetColour()));

        // Select, move to (3, 4), then click the moved pawn: a piece that has moved this turn is
        // not selected again.
        Play("3 5", "3 4", "3 4");
        Assert.Equal(Color.black, Tile(3, 4));
    }

    [Fact]
    public void MovesToAGreenSquare()
    {
        // The first twelve commands stop after the eyeball's move from (3, 1) to (3, 3), still in
        // player 1's move phase.
        Play(Opening[..12]);
        Assert.IsType<EyeballPleb>(At(3, 3));
        // == uses the engine's operator, which treats a destroyed object as null, where
        // Assert.Null would check only the reference.
        Assert.True(At(3, 1) == null);
        Assert.Equal(new Vector3(3, 3), At(3, 3).transform.position);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), At(3, 3).GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void CapturesOnARedSquareWithASplat()
    {
        Play(Opening);
        Piece pawn = At(3, 5);
        Assert.Equal("p", pawn.GetComponent<SpriteRenderer>().sprite.name);
        // Player 2 passes both phases, then player 1 selects the eyeball, whose two-step straight
        // attack reaches the pawn.
        Play("next", "next", "3 3");
        Assert.Equal(Color.red, Tile(3, 5));

        scene.Command("3 5");
        // The splat is present after half a second and gone after one.
        scene.Run(0.5f);
        Assert.IsType<EyeballPleb>(At(3, 5));
        Assert.True(pawn == null);
        Assert.Equal(new Vector3(3, 5), Object.FindObjectsOfType<Splat>().Single().transform.position);
        scene.Run(0.5f);
        Assert.Empty(Object.FindObjectsOfType<Splat>());

        Play("next", "next");
        Assert.False(Active().OwnsPiece(pawn));
    }

    [Fact]
    public void EndsThePhaseThenTheTurnWithIncomeByRow()
    {
        Play("3 0", "3 1", "next");
        Assert.Contains("(sound) buy", output.ToString());
        Assert.True(scene.gameUI.phaseHighlights[1].enabled);
        Assert.False(scene.gameUI.phaseHighlights[0].enabled);

        Play("next");
        Assert.Equal("Player 2", scene.gameUI.activePlayer.text);
        // Player 2's spawn on row 6 pays 1, so 3 becomes 4.
        Assert.Equal("3 4", Gold());
        Assert.True(scene.gameUI.phaseHighlights[0].enabled);
        Assert.Contains("(sound) player 2 move", output.ToString());

        Play("next", "next", "3 1");
        // Player 1's spawn, now on row 1, pays 2: 3 + 2 = 5.
        Assert.Equal("5 4", Gold());
        Assert.Contains("(sound) player 1 move", output.ToString());
        Assert.Equal(Color.yellow, Tile(3, 1));
        // The moved flags were reset when player 1's last turn ended, so the spawn is selectable
        // and white again.
        Assert.Equal(new Color(1, 1, 1), At(3, 1).GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void BuysAndPlacesAPieceBesideTheSpawn()
    {
        // The arm costs 5, more than the 3 gold, so the menu stays open and nothing is paid.
        Play("next", "3 0", "arm");
        Assert.True(scene.buyMenu.menu.activeSelf);
        Assert.Equal("3 3", Gold());

        // Nothing was paid, so the green square places nothing, and the cancel pays nothing back.
        Play("4 0");
        Assert.True(At(4, 0) == null);
        Assert.False(scene.buyMenu.menu.activeSelf);
        Assert.Equal("3 3", Gold());

        // Clicking a square that is not green closes the menu, and the gold ends as it began.
        Play("3 0", "eye", "0 0");
        Assert.False(scene.buyMenu.menu.activeSelf);
        Assert.Equal("3 3", Gold());

        Play("3 0", "pawn");
        // The pawn costs 1, paid when chosen, and the square beside the spawn turns green for
        // placing it.
        Assert.Equal("2 3", Gold());
        Assert.Equal(Color.green, Tile(4, 0));
        Play("4 0");
        Assert.IsType<Pawn>(At(4, 0));
        Assert.True(Active().OwnsPiece(At(4, 0)));
    }

    [Fact]
    public void ASpawnThatMovedCannotPlaceAPiece()
    {
        // The spawn moves to (3, 1) in the move phase; selected in the buy phase, it opens no menu
        // and lights nothing.
        Play("3 0", "3 1", "next", "3 1");
        Assert.False(scene.buyMenu.menu.activeSelf);
        Assert.Equal(Color.black, Tile(3, 2));
    }

    [Fact]
    public void TakingTheLastSpawnWins()
    {
        Play(Opening);
        // Player 2 moves the pawn to (4, 5) and the spawn to (3, 5); then player 1's eyeball at
        // (3, 3) takes that spawn.
        Play("3 5", "4 5", "3 6", "3 5", "next", "next", "3 3", "3 5");
        // The loser's other pieces go too, so the pawn at (4, 5) is gone.
        Assert.True(At(4, 5) == null);
        Assert.True(scene.gameUI.bannerText.enabled);
        Assert.Equal("Player 1 wins", scene.gameUI.bannerText.text);
        Assert.Contains("(sound) game over", output.ToString());
    }

    [Fact]
    public void ShowsTheKey()
    {
        Assert.False(scene.gameUI.key.activeSelf);
        Play("key");
        Assert.True(scene.gameUI.key.activeSelf);
    }

    [Fact]
    public void PlaysTheTuneThenTheLoop()
    {
        Assert.Contains("(sound) music: tune", output.ToString());
        scene.Run(2);
        Assert.DoesNotContain("music: loop", output.ToString());
        scene.Run(2);
        Assert.Contains("(sound) music: loop", output.ToString());
    }

    [Theory]
    [InlineData(typeof(Pawn), "0,1 0,-1 1,0 -1,0")]
    [InlineData(typeof(FlyPleb), "1,1 -1,1 1,-1 -1,-1")]
    [InlineData(typeof(EyeballPleb), "0,2 0,-2 2,0 -2,0")]
    [InlineData(typeof(Octopleb), "0,1 0,-1 1,0 -1,0 1,1 -1,1 1,-1 -1,-1")]
    [InlineData(typeof(ArmPleb), "0,1 0,-1 1,0 -1,0 1,1 -1,1 1,-1 -1,-1 0,2 0,-2 2,0 -2,0 2,2 -2,2 2,-2 -2,-2")]
    public void EachKindMovesAndAttacksByItsOffsets(Type kind, string offsets)
    {
        GameObject prefab = scene.buyMenu.piecePreFabs.Single(p => p.GetComponent<Piece>().GetType() == kind);
        Piece piece = Object.Instantiate(prefab).GetComponent<Piece>();
        // One frame runs the copy's Awake and Start before its moves are read.
        scene.Run(Scene.FrameTime);
        // Offsets compare as sorted "x,y" strings, so their order in the piece does not matter;
        // moves and attacks share one expected list per kind.
        string[] expected = offsets.Split(' ').OrderBy(o => o).ToArray();
        Assert.Equal(expected, piece.GetMoves().Select(m => m.x + "," + m.y).OrderBy(o => o));
        Assert.Equal(expected, piece.GetAttacks().Select(m => m.x + "," + m.y).OrderBy(o => o));
    }

    [Fact]
    public void SpawnsPayByTheirRow()
    {
        for (int row = 0; row < 7; row++)
        {
            Player player = new Player(0, 1);
            SpawnPoint spawn = new GameObject("Spawn").AddComponent<SpawnPoint>();
            spawn.yPos = row;
            player.AddPiece(spawn);
            player.GenerateIncome();
            // Income rises to 4 on the middle row and falls back to 1 at either edge; row 2, for
            // example, pays 3.
            Assert.Equal(new[] { 1, 2, 3, 4, 3, 2, 1 }[row], player.Gold);
        }
    }
}
