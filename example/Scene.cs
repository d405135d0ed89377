/*
 * Builds the game's scene in code and drives it for the text host and the tests. Load clears the
 * engine and makes not-live prefabs for the square, the splat and each piece kind. It then wires
 * them, the UI labels, the sounds and the music into live objects that GameLoop ties together.
 * None of their Awake or Start runs until the caller's first Engine.RunFrame. Command turns one
 * typed line into a button call or a square's click, and Run advances whole frames.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// What the game's Unity scene holds, made on the engine stand-in with blank placeholder art: a
/// sprite is the letter that the text screen draws, capital for player 1 and small for player 2.
/// </summary>
public class Scene
{
    public const float FrameTime = 1 / 30f;
    public Board board;
    public GameUI gameUI;
    public BuyMenu buyMenu;

    /// <summary>
    /// Replaces the scene before, as the engine's scene load does.
    /// </summary>
    public static Scene Load()
    {
        // Dooms every live object and ends the frame at once, so a second Load, as each test
        // makes, starts empty and the old objects' coroutines are dropped.
        Engine.Reset();
        Scene scene = new Scene();
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();

        // A prefab gets no lifecycle calls and is not found until copied; its renderer has no
        // sprite, so the text screen draws each copy as a coloured tile.
        GameObject square = GameObject.Prefab("Square");
        square.AddComponent<SpriteRenderer>();
        square.AddComponent<Square>();
        square.AddComponent<Canvas>();
        scene.board = new GameObject("Board").AddComponent<Board>();
        scene.board.square = square;

        GameObject splat = GameObject.Prefab("Splat");
        splat.AddComponent<SpriteRenderer>().sprite = new Sprite("#");
        splat.AddComponent<Splat>();
        GameObject[] pieces =
        {
            Piece<Pawn>("P", 1, splat), Piece<FlyPleb>("F", 2, splat), Piece<EyeballPleb>("E", 3, splat),
            Piece<Octopleb>("O", 4, splat), Piece<ArmPleb>("A", 5, splat),
        };
        // The spawn is a piece prefab too; GameLoop copies it once per player, and Instantiate
        // carries its pieces field over to each copy.
        GameObject spawn = Piece<SpawnPoint>("K", 1, splat);
        spawn.GetComponent<SpawnPoint>().pieces = pieces;

        scene.buyMenu = new GameObject("BuyMenu") { tag = "BuyMenu" }.AddComponent<BuyMenu>();
        // Command reads this object's activeSelf to accept the buy words only while the menu
        // shows.
        scene.buyMenu.menu = Label("Buy", "pawn 1, fly 2, eye 3, octo 4, arm 5 gold").gameObject;
        scene.buyMenu.piecePreFabs = pieces;

        scene.gameUI = new GameObject("GameUI").AddComponent<GameUI>();
        // Index 0 lights the move phase and 1 the buy phase; the game opens in the move phase, so
        // the buy light starts off.
        scene.gameUI.phaseHighlights = new[] { Highlight("MOVE"), Highlight("BUY") };
        scene.gameUI.phaseHighlights[1].enabled = false;
        scene.gameUI.activePlayer = Label("Turn", "");
        scene.gameUI.player1Gold = Label("Player 1 gold", "");
        scene.gameUI.player2Gold = Label("Player 2 gold", "");
        scene.gameUI.bannerText = Label("Banner", "");
        scene.gameUI.key = Label("Key", "K spawn: 1 step straight, no capture; P pawn: 1 straight; "
            + "F fly: 1 diagonal; E eyeball: 2 straight; O octo: 1 any way; A arm: 1 or 2 any way").gameObject;
        scene.gameUI.key.SetActive(false);

        Announcer announcer = new GameObject("Announcer").AddComponent<Announcer>();
        announcer.gameObject.AddComponent<AudioSource>();
        announcer.player1Move = new AudioClip("player 1 move", 1);
        announcer.player2Move = new AudioClip("player 2 move", 1);
        announcer.playerBuy = new AudioClip("buy", 1);
        announcer.gameStart = new AudioClip("game start", 2);
        announcer.gameOver = new AudioClip("game over", 2);

        MusicPlayer music = new GameObject("Music").AddComponent<MusicPlayer>();
        music.source = music.gameObject.AddComponent<AudioSource>();
        // The tests expect no loop by two seconds and the loop by four, with the tune three
        // seconds long.
        music.tune = new AudioClip("music: tune", 3);
        music.loop = new AudioClip("music: loop", 30);

        GameLoop gameLoop = new GameObject("GameLoop").AddComponent<GameLoop>();
        gameLoop.board = scene.board;
        gameLoop.gameUI = scene.gameUI;
        gameLoop.spawnPoint = spawn;
        gameLoop.startingGold = 3;
        return scene;
    }

    /// <summary>
    /// Player 1's piece shows the capital letter and player 2's the small one held in alternate, so
    /// "K" gives "k" for player 2's spawn.
    /// </summary>
    private static GameObject Piece<T>(string sprite, int cost, GameObject deathSplat) where T : Piece
    {
        GameObject prefab = GameObject.Prefab(typeof(T).Name);
        prefab.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
        T piece = prefab.AddComponent<T>();
        piece.alternate = new Sprite(sprite.ToLower());
        piece.cost = cost;
        piece.deathSplat = deathSplat;
        return prefab;
    }

    private static Image Highlight(string name)
    {
        return new GameObject(name).AddComponent<Image>();
    }

    private static Text Label(string name, string text)
    {
        Text label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A typed command as the player's click: "X Y" on the square at column X, row Y, found where it
    /// lies as a click's raycast would, or a button; false for anything else.
    /// </summary>
    public bool Command(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Read before the switch: while the menu is hidden, a buy word also fails the coordinate
        // case, so the command is refused.
        bool menuShown = buyMenu.menu.activeSelf;
        Action press = command.Trim() switch
        {
            "next" => gameUI.NextPhase,
            "key" => gameUI.ShowKey,
            "pawn" when menuShown => buyMenu.PawnSelected,
            "fly" when menuShown => buyMenu.FlySelected,
            "eye" when menuShown => buyMenu.EyeSelected,
            "octo" when menuShown => buyMenu.OctoSelected,
            "arm" when menuShown => buyMenu.ArmSelected,
            _ when words.Length == 2 && int.TryParse(words[0], out int x) && int.TryParse(words[1], out int y) =>
                () => Object.FindObjectsOfType<Square>().FirstOrDefault(s => s.transform.position == new Vector3(x, y))?.Clicked(),
            _ => null,
        };
        // A coordinate with no square there, such as "9 9", clicks nothing yet still returns true,
        // as press is not null.
        press?.Invoke();
        return press != null;
    }

    public void Run(float seconds)
    {
        // Engine time grows by FrameTime each frame, so Run(0.5f) is about fifteen frames; a
        // coroutine waiting on WaitForSeconds resumes in the first frame whose summed time reaches
        // it.
        for (float t = 0; t < seconds; t += FrameTime)
        {
            Engine.RunFrame(FrameTime);
        }
    }
}
