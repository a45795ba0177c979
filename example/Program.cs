/*
 * Drives the simulated game from standard input. Start fixes the culture, screen and platform,
 * registers both scene builders and loads MenuScene. Main then reads lines until input ends or
 * Engine.quit is set, and passes each line to Run. Run picks a command by its first word joined to
 * its word count. Click and Look read whatever the last LoadScene built through Scenes.buttons,
 * Engine.objects and Camera.main.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part as Unity would. It registers the scenes, sets the screen and
/// the Android platform, loads MenuScene, then turns typed commands into frames, touches, button
/// clicks and the back key. Arguments: screen width, height and dpi (1080 1920 440 by default).
/// </summary>
public static class Game {

    public static void Main(string[] args)
    {
        Start(args);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // Echoing the command only when input is redirected keeps each command next to its
            // output in a transcript.
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            Run(line);
        }
    }

    public static void Start(params string[] args)
    {
        // Invariant culture makes float.Parse and the printed vectors use a dot whatever the
        // machine's locale is.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Width and height are replaced only when both are given, so a single argument leaves 1080
        // by 1920, and dpi needs a third.
        Screen.width = args.Length > 1 ? int.Parse(args[0]) : 1080;
        Screen.height = args.Length > 1 ? int.Parse(args[1]) : 1920;
        Screen.dpi = args.Length > 2 ? float.Parse(args[2]) : 440;
        Application.platform = RuntimePlatform.Android;
        Engine.scenes["MenuScene"] = Scenes.MenuScene;
        Engine.scenes["MainScene"] = Scenes.MainScene;
        Engine.LoadScene("MenuScene");
    }

    public static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // "tap 1.5 -2" splits into three words and becomes "tap3", so a command with the wrong
        // word count, or an empty line giving "", falls to the help text.
        switch (words.Length > 0 ? words[0] + words.Length : "")
        {
        case "wait2":
            // Seconds become whole frames: "wait 0.5" gives 0.5 / (1/60) = 30 frames. The loop
            // stops early if a frame sets quit.
            for (int frame = (int)Math.Round(float.Parse(words[1]) / Engine.FRAME_TIME); frame > 0 && !Engine.quit; frame--)
            {
                Engine.Frame();
            }
            break;
        case "tap3":
            // The world coordinates are turned into pixels before Tap, which expects a screen
            // position.
            Engine.Tap(ToScreen(float.Parse(words[1]), float.Parse(words[2])));
            break;
        case "click2":
            Click(words[1]);
            break;
        case "back1":
            Engine.Back();
            break;
        case "look1":
            Look();
            break;
        default:
            Console.WriteLine("Commands: wait S, tap X Y, click NAME, back, look");
            break;
        }
    }

    /// <summary>
    /// Clicks the button on screen whose onClick is ClickOn{name}Button, or that is named
    /// {name}Button, and runs the frame.
    /// </summary>
    static void Click(string name)
    {
        // Only buttons active in the hierarchy count, so a button under a hidden panel can neither
        // be clicked nor be listed.
        var shown = Scenes.buttons.Where(b => b.button.activeInHierarchy).ToList();
        foreach (var button in shown)
        {
            // Either name matches, and the first match in registration order wins: "click Setting"
            // finds ClickOnSettingButton, and "click Settings" finds the object SettingsButton.
            if (button.method == "ClickOn" + name + "Button" || button.button.name == name + "Button")
            {
                button.target.GetType().GetMethod(button.method).Invoke(button.target, null);
                // One frame follows the click, so its effects, including a scene load at the
                // frame's end, happen before the next command.
                Engine.Frame();
                return;
            }
        }
        Console.WriteLine("No button " + name + " on screen; there are: " + string.Join(", ", shown.Select(b => b.button.name)));
    }

    static Vector3 ToScreen(float x, float y)
    {
        Camera camera = Camera.main;
        // The camera spans 2 × orthographicSize units over the screen height: size 6 on 1920
        // pixels gives 160 pixels per unit, so world (1, 2) maps to (700, 1280).
        float pixels = Screen.height / (2 * camera.orthographicSize);
        Vector3 center = camera.transform.position;
        return new Vector3(Screen.width / 2f + (x - center.x) * pixels, Screen.height / 2f + (y - center.y) * pixels, 0);
    }

    /// <summary>
    /// Prints each active object in the camera's view that shows something, and the music.
    /// </summary>
    static void Look()
    {
        Camera camera = Camera.main;
        float halfHeight = camera.orthographicSize;
        // The half width follows the aspect ratio: 6 × 1080 / 1920 = 3.375 units.
        float halfWidth = halfHeight * Screen.width / Screen.height;
        Console.WriteLine(Engine.sceneName + ", camera size " + camera.orthographicSize + ", music " + (camera.GetComponent<AudioSource>().isPlaying ? "playing" : "stopped"));
        foreach (GameObject shown in Engine.objects)
        {
            Vector3 offset = shown.transform.position - camera.transform.position;
            // The view test is inclusive at the edges and ignores z.
            if (!shown.activeInHierarchy || Math.Abs(offset.x) > halfWidth || Math.Abs(offset.y) > halfHeight)
            {
                continue;
            }
            SpriteRenderer renderer = shown.GetComponent<SpriteRenderer>();
            Image image = shown.GetComponent<Image>();
            Text text = shown.GetComponent<Text>();
            TextMesh mesh = shown.GetComponent<TextMesh>();
            // Each renderer-like component adds its own description, and an object with none of
            // them prints nothing.
            string shows = (renderer != null ? " sprite " + renderer.sprite.name + " colour " + renderer.color : "")
                + (image != null ? " sprite " + image.sprite.name : "")
                + (text != null ? " text \"" + text.text + "\" colour " + text.color : "")
                + (mesh != null ? " text \"" + mesh.text + "\"" : "");
            if (shows != "")
            {
                // A tag, where set, replaces the name, so tile clones print as their tag.
                Console.WriteLine("  " + (shown.tag == "Untagged" ? shown.name : shown.tag) + " at " + shown.transform.position + shows);
            }
        }
    }
}
