using System;
using System.IO;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game through the start as a player would. The scripts keep state in statics
/// (Constants, PlayerPrefs, Time), so each test begins from a fresh install.
/// </summary>
public abstract class GameTest {

    protected GameTest()
    {
        Constants.ResetVariables();
        Constants.showAds = 0;
        Constants.isShowingTimeController = false;
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Engine.quit = false;
    }

    protected static string Open(params string[] screen)
    {
        return Output(() => Game.Start(screen));
    }

    protected static string Do(params string[] commands)
    {
        return Output(() => Array.ForEach(commands, Game.Run));
    }

    static string Output(Action action)
    {
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        action();
        return writer.ToString();
    }

    protected static GameObject Find(string name)
    {
        return Engine.objects.First(o => o.name == name);
    }

    protected static bool Shown(string name)
    {
        return Find(name).activeInHierarchy;
    }

    protected static string Score()
    {
        return Find("Score").GetComponent<Text>().text;
    }

    /// <summary>
    /// Opens the menu, plays and waits out the countdown.
    /// </summary>
    protected static string StartRound()
    {
        return Open() + Do("click Play", "wait 3.1");
    }

    /// <summary>
    /// Waits a little, then taps the centre of the lowest untouched tile with that tag between the
    /// bottom buttons and the pause button.
    /// </summary>
    protected static (GameObject tile, string output) Tap(string tag)
    {
        string output = "";
        GameObject tile = null;
        for (int tries = 0; tile == null && tries < 20; tries++)
        {
            output += Do("wait 0.05");
            tile = Engine.objects.Where(o => o.tag == tag && o.GetComponent<SpriteRenderer>().sprite.name == "tile" && Math.Abs(o.transform.position.y) < 4)
                .OrderBy(o => o.transform.position.y).FirstOrDefault();
        }
        return (tile, output + Do("tap " + tile.transform.position.x + " " + tile.transform.position.y));
    }

    protected static void TapBlacks(int count)
    {
        for (int tap = 0; tap < count; tap++)
        {
            Tap(Constants.BLACK_TILE_TAG);
        }
    }
}
