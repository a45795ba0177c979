/*
 * Builds the two scenes for Engine.LoadScene, which has already unloaded the previous scene, so
 * every GameObject made here joins Engine.objects. Each builder clears buttons and makes a camera
 * with looping music. It then creates the scene's controller and fills its public fields with
 * objects, sprites, clips and colours. Panels are built active and then hidden through activeSelf.
 * The controllers' Start methods wait until LoadScene runs them after the builder returns, so
 * every field is set by then. MainScene also turns the two tile templates into prefabs and lays
 * out the first rows from copies.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds MenuScene and MainScene in code as their scene files would hold them: objects, names,
/// tags, colliders, components and the public fields the editor sets. Sprites and clips are blank
/// placeholders that carry only a name.
/// </summary>
public static class Scenes {

    /// <summary>
    /// The UI buttons of the loaded scene, with the method their onClick runs.
    /// </summary>
    public static List<(GameObject button, MonoBehaviour target, string method)> buttons = new List<(GameObject, MonoBehaviour, string)>();

    public static void MenuScene()
    {
        // The list is static and survives scene loads. Clearing it stops Click from finding the
        // previous scene's buttons.
        buttons.Clear();
        Camera camera = MakeCamera(6, "menuMusic");
        // Fields are assigned after AddComponent but before Start, which runs only once
        // LoadScene's Run reaches the behaviour.
        MenuSceneController menu = Make("MenuSceneController", null, 0, 0).AddComponent<MenuSceneController>();
        menu.cameraAudioSource = camera.GetComponent<AudioSource>();
        menu.soundOnSprite = MakeSprite("soundOn");
        menu.soundOffSprite = MakeSprite("soundOff");
        menu.musicOnSprite = MakeSprite("musicOn");
        menu.musicOffSprite = MakeSprite("musicOff");
        menu.scoreObject = Make("ScorePanel", null, 0, 2);
        menu.bestScoreLabel = Make("BestScore", menu.scoreObject.transform, 0, 2).AddComponent<TextMesh>();
        menu.tabletScorePosition = Make("TabletScorePosition", null, 0, 3).transform;
        menu.tabletSettingPosition = Make("TabletSettingPosition", null, -1.5f, -3).transform;
        // Menu buttons get no collider, so they are reached through Click rather than through a
        // tap raycast.
        Button("PlayButton", null, 0, 0, menu, "ClickOnPlayButton");
        menu.settingObject = Make("Settings", null, -2, -4.5f);
        Button("SettingsButton", menu.settingObject.transform, -2, -4.5f, menu, "ClickOnSettingButton");
        // The sound and music buttons sit under SettingButtons, so hiding that object hides both.
        menu.buttonObject = Make("SettingButtons", menu.settingObject.transform, -2, -4.5f);
        menu.soundImage = Button("SoundButton", menu.buttonObject.transform, -2, -3.5f, menu, "ClickOnSoundButton");
        menu.musicImage = Button("MusicButton", menu.buttonObject.transform, -2, -2.5f, menu, "ClickOnMusicButton");
        // Setting activeSelf directly, rather than calling SetActive, hides the object without
        // printing a "Hides" line while the scene is built.
        menu.buttonObject.activeSelf = false;
        // Prompts sit at z -1, nearer the camera than objects at z 0.
        menu.rateObject = Make("RatePrompt", null, 0, 0, -1);
        Make("RateText", menu.rateObject.transform, 0, 1, -1).AddComponent<TextMesh>().text = "Rate this game?";
        Button("RateOkButton", menu.rateObject.transform, -1, 0, menu, "ClickOnRateOkButton");
        Button("RateCancelButton", menu.rateObject.transform, 1, 0, menu, "ClickOnRateCancelButton");
        menu.rateObject.activeSelf = false;
        menu.exitObject = Make("ExitPrompt", null, 0, 0, -1);
        Make("ExitText", menu.exitObject.transform, 0, 1, -1).AddComponent<TextMesh>().text = "Exit the game?";
        Button("ExitOkButton", menu.exitObject.transform, -1, 0, menu, "ClickOnExitOkButton");
        Button("ExitCancelButton", menu.exitObject.transform, 1, 0, menu, "ClickOnExitCancelButton");
        menu.exitObject.activeSelf = false;
    }

    /// <summary>
    /// Four columns of tiles 1.4 wide and 2.5 high on a screen 10 high. The top trigger spawns the
    /// next row above a row whose detector reaches it; the bottom trigger lies below the screen.
    /// </summary>
    public static void MainScene()
    {
        buttons.Clear();
        // Size 5 makes the view 10 units high, from y -5 to 5.
        Camera camera = MakeCamera(5, "gameMusic");
        GameObject managerObject = Make("MainSceneManager", null, 0, 0);
        managerObject.AddComponent<AudioSource>();
        MainSceneManager manager = managerObject.AddComponent<MainSceneManager>();
        manager.cameraAudioSource = camera.GetComponent<AudioSource>();
        manager.touchSprite = MakeSprite("touchedTile");
        manager.touchColor = new Color(0.5f, 0.5f, 0.5f);
        manager.gameOverColor = new Color(1, 0, 0);
        manager.readyColor = new Color(1, 0, 0);
        manager.steadyColor = new Color(1, 1, 0);
        manager.goColor = new Color(0, 1, 0);
        manager.clipsArray = new AudioClip[] { new AudioClip { name = "note1" }, new AudioClip { name = "note2" }, new AudioClip { name = "note3" } };
        manager.gameoverClip = new AudioClip { name = "gameOver" };
        manager.scoreObejct = Make("ScorePanel", null, 0, 4.5f, -1);
        manager.scoreLabel = Make("Score", manager.scoreObejct.transform, 0, 4.5f, -1).AddComponent<Text>();
        manager.startObject = Make("Countdown", null, 0, 0, -1);
        // The Countdown Text is not stored. It stays reachable through GetComponent on
        // startObject.
        manager.startObject.AddComponent<Text>();
        manager.startObject.activeSelf = false;
        // Button returns the Image. Its object is then given a 0.8 by 0.8 box and a tag, so a tap
        // raycast can hit it, and pauseButton receives that GameObject.
        manager.pauseButton = Box(Button("PauseButton", null, 2.3f, 4.5f, manager, "ClickOnPauseButton").gameObject, 0.8f, 0.8f, Constants.PAUSE_BUTTON_TAG);
        manager.pausedObject = Make("PausedPanel", null, 0, 0, -1);
        // Panel buttons are left out of buttons and are reached only by tapping. At x -1.8, 0 and
        // 1.8 with a width of 1.6, their boxes leave 0.2 gaps.
        PanelButton(Constants.RESUME_BUTTON_TAG, manager.pausedObject, -1.8f, -4.5f);
        PanelButton(Constants.RESTART_BUTTON_TAG, manager.pausedObject, 0, -4.5f);
        PanelButton(Constants.HOME_BUTTON_TAG, manager.pausedObject, 1.8f, -4.5f);
        manager.pausedObject.activeSelf = false;
        manager.gameOverObject = Make("GameOverPanel", null, 0, 0, -1);
        manager.gameOverTitleLabel = Make("Title", manager.gameOverObject.transform, 0, 3, -1).AddComponent<TextMesh>();
        manager.gameOverTitleLabel.text = "GAME OVER";
        manager.gameOverLastScore = Make("LastScore", manager.gameOverObject.transform, 0, 2, -1).AddComponent<Text>();
        manager.gameOverBestScore = Make("BestScore", manager.gameOverObject.transform, 0, 1, -1).AddComponent<Text>();
        PanelButton(Constants.RESTART_BUTTON_TAG, manager.gameOverObject, -1, -1);
        PanelButton(Constants.HOME_BUTTON_TAG, manager.gameOverObject, 1, -1);
        manager.gameOverObject.activeSelf = false;

        // The white template has no children, so Prefab can take it out of the scene at once; it
        // never updates or collides.
        GameObject whiteTile = Engine.Prefab(Tile(Constants.WHITE_TILE_TAG, new Color(1, 1, 1)));
        GameObject blackTile = Tile(Constants.BLACK_TILE_TAG, new Color(0, 0, 0));
        // Detectors are added before Prefab, because Prefab and Copy only handle children already
        // attached. With the tile at the origin, y ±1.2 lies just inside its edges at ±1.25, and z
        // 1 puts tiles ahead of detectors in a raycast.
        Box(Make("GameOverDetector", blackTile.transform, 0, -1.2f, 1), 1.4f, 0.1f, Constants.GAME_OVER_DETECTOR);
        Box(Make("TileGeneratorDetector", blackTile.transform, 0, 1.2f, 1), 1.4f, 0.1f, Constants.TILE_GENERATOR_CHECK_TAG);
        Engine.Prefab(blackTile);

        // The trigger is 5.6 wide, exactly four 1.4 columns, and lies at the top of the view.
        TileGeneratorController controller = Box(Make("TileGeneratorTrigger", null, 0, 5, 1), 5.6f, 0.2f, "Untagged").AddComponent<TileGeneratorController>();
        // Column centres follow -2.1 + 1.4 × column. A y of 6.25 puts a new tile's bottom edge at
        // 5, the top of the view.
        controller.positionOne = Make("PositionOne", null, -2.1f, 6.25f).transform;
        controller.positionTwo = Make("PositionTwo", null, -0.7f, 6.25f).transform;
        controller.positionThree = Make("PositionThree", null, 0.7f, 6.25f).transform;
        controller.positionFour = Make("PositionFour", null, 2.1f, 6.25f).transform;
        controller.blackObject = Make("BlackTileGenerator", null, -2.1f, 6.25f);
        controller.blackObject.AddComponent<BlackTileGenerator>().tileObject = blackTile;
        controller.whiteNormalObject = Make("WhiteTileGenerator", null, -0.7f, 6.25f);
        controller.whiteNormalObject.AddComponent<WhiteTileGenerator>().tileObject = whiteTile;
        controller.whiteObject = Make("TileGenerator", null, 0.7f, 6.25f);
        controller.whiteObject.AddComponent<TileGenerator>().tileObject = whiteTile;
        controller.whiteNoramlObject2 = Make("WhiteTileGeneratorTwo", null, 2.1f, 6.25f);
        controller.whiteNoramlObject2.AddComponent<WhiteTileGeneratorTwo>().tileObject = whiteTile;

        // The game-over trigger lies half a unit below the view's bottom edge at -5.
        GameOverController gameOver = Box(Make("GameOverTrigger", null, 0, -5.5f, 1), 5.6f, 0.2f, "Untagged").AddComponent<GameOverController>();
        gameOver.gameOverSprite = MakeSprite("gameOverTile");
        gameOver.gameOverColor = new Color(1, 0, 0);
        gameOver.normalColor = new Color(0, 0, 0);

        // Rows sit at -1.15, 1.35 and 3.85, and 6.35 ends the loop. The top row's detector at 5.05
        // already overlaps the trigger (2 × 0.05 < 0.2 + 0.1), so the first fixed step reports it.
        for (float y = -1.15f; y < 5; y += 2.5f)
        {
            int blackColumn = UnityEngine.Random.Range(0, 4);
            for (int column = 0; column < 4; column++)
            {
                // Instantiate copies the template with its children into the scene under the name
                // tag(Clone).
                Object.Instantiate(column == blackColumn ? blackTile : whiteTile, new Vector3(-2.1f + 1.4f * column, y, 0), Quaternion.identity);
            }
        }
    }

    static GameObject Tile(string tag, Color color)
    {
        // The object is named after its tag, and its box matches the 1.4 by 2.5 tile. Rigidbody2D
        // makes Engine move it by its velocity on each fixed step.
        GameObject tile = Box(Make(tag, null, 0, 0), 1.4f, 2.5f, tag);
        SpriteRenderer renderer = tile.AddComponent<SpriteRenderer>();
        renderer.sprite = MakeSprite("tile");
        renderer.color = color;
        tile.AddComponent<Rigidbody2D>();
        tile.AddComponent<TileController>();
        return tile;
    }

    static GameObject Box(GameObject boxed, float width, float height, string tag)
    {
        boxed.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        boxed.tag = tag;
        return boxed;
    }

    /// <summary>
    /// A button on a panel that the manager finds by its tag under a tap.
    /// </summary>
    static void PanelButton(string tag, GameObject panel, float x, float y)
    {
        // Boxed at z -1, a panel button wins a tap over any tile beneath it.
        Box(Make(tag, panel.transform, x, y, -1), 1.6f, 0.8f, tag).AddComponent<Image>().sprite = MakeSprite(tag);
    }

    static GameObject Make(string name, Transform parent, float x, float y, float z = 0)
    {
        GameObject made = new GameObject(name);
        // The parent is set first; because its setter keeps the world position, x and y are always
        // world coordinates. For example, BestScore at (0, 2) under ScorePanel at (0, 2) ends with
        // a zero local offset.
        made.transform.parent = parent;
        made.transform.position = new Vector3(x, y, z);
        return made;
    }

    static Image Button(string name, Transform parent, float x, float y, MonoBehaviour target, string method)
    {
        Image image = Make(name, parent, x, y, -1).AddComponent<Image>();
        image.sprite = MakeSprite(name);
        // This records the onClick method that Click will invoke.
        buttons.Add((image.gameObject, target, method));
        return image;
    }

    /// <summary>
    /// The camera's music plays from the scene's start.
    /// </summary>
    static Camera MakeCamera(float size, string music)
    {
        // The camera sits at the origin, so the screen centre is world (0, 0).
        GameObject cameraObject = Make("Main Camera", null, 0, 0, -10);
        Camera camera = cameraObject.AddComponent<Camera>();
        camera.orthographicSize = size;
        AudioSource source = cameraObject.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = music };
        source.loop = true;
        source.Play();
        return camera;
    }

    static Sprite MakeSprite(string name)
    {
        return new Sprite { name = name };
    }
}
