/*
 * Plays the main scene the way a player would and checks tiles, score, time and the saved prefs.
 * Each test starts a round with StartRound, which opens the menu, clicks Play and waits out the
 * countdown. It then taps tiles through Tap, or sends clicks, back presses and waits through Do,
 * and reads the results from Engine.objects, the Constants statics, Time.timeScale, PlayerPrefs
 * and the console output. Panel buttons are pressed by fixed world coordinates such as "tap 0
 * -4.5", so moving a button changes what these taps press.
 */
using System;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainSceneTests : GameTest {

    /// <summary>
    /// Pure red is expected in three places: the "Ready" countdown text, a tapped white tile, and
    /// one phase of the missed-tile blink.
    /// </summary>
    static readonly Color RED = new Color(1, 0, 0);

    /// <summary>
    /// Find uses First, so a missing object name throws instead of returning null.
    /// </summary>
    static string Label(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void RoundStartsAfterCountdownWithTimeFrozen()
    {
        PlayerPrefs.SetString(Constants.MUSIC_PREF, "no");
        string output = Open() + Do("click Play", "wait 0.5");
        Assert.Contains("Interstitial prepared for YOUR_INTERSTITIAL_AD_UNIT_ID", output);
        Assert.False(Camera.main.GetComponent<AudioSource>().isPlaying);
        Text countdown = Find("Countdown").GetComponent<Text>();
        Transform tile = Find("BlackTile(Clone)").transform;
        float y = tile.position.y;
        // Trace: Play at 0 s, checked at 0.5 s (Ready), 1.5 s (Steady), 2.5 s (Go), then 3.1 s
        // ends the countdown. The tile's y must not change while timeScale is 0.
        foreach (var (text, color, wait) in new[] { ("Ready", RED, "1"), ("Steady", new Color(1, 1, 0), "1"), ("Go", new Color(0, 1, 0), "0.6") })
        {
            Assert.Equal((text, color, 0f, y), (countdown.text, countdown.color, Time.timeScale, tile.position.y));
            Do("wait " + wait);
        }
        Assert.False(Shown("Countdown"));
        // After the countdown, time runs at 1 and tiles fall at 9 units per second, the same 9 the
        // speed test starts from.
        Assert.Equal((1f, -9f), (Time.timeScale, tile.GetComponent<Rigidbody2D>().velocity.y));
        Assert.True(tile.position.y < y);
    }

    [Fact]
    public void EachRowReachingTheTopSpawnsOneBlackAndThreeWhiteTiles()
    {
        StartRound();
        TapBlacks(6);
        // Tiles are grouped into rows by their exact y value; each row must hold 4 tiles at
        // distinct x with exactly one black.
        var rows = Engine.objects.Where(o => o.name.EndsWith("Tile(Clone)")).GroupBy(o => o.transform.position.y).ToList();
        Assert.True(rows.Count > 6);
        Assert.All(rows, row => Assert.Equal((4, 4, 1), (row.Count(), row.Select(o => o.transform.position.x).Distinct().Count(), row.Count(o => o.tag == Constants.BLACK_TILE_TAG))));
        // A white tap ends the round, so the object count must stay fixed for the next second and
        // no more rows spawn.
        Tap(Constants.WHITE_TILE_TAG);
        int tiles = Engine.objects.Count;
        Do("wait 1");
        Assert.Equal(tiles, Engine.objects.Count);
    }

    [Fact]
    public void TapOnBlackTileScoresAndMarksIt()
    {
        StartRound();
        var (tile, output) = Tap(Constants.BLACK_TILE_TAG);
        Assert.Equal("1", Score());
        // A touched black tile swaps to the "touchedTile" sprite tinted grey, and its first child
        // is hidden.
        Assert.Equal(("touchedTile", new Color(0.5f, 0.5f, 0.5f)), (tile.GetComponent<SpriteRenderer>().sprite.name, tile.GetComponent<SpriteRenderer>().color));
        Assert.False(tile.transform.GetChild(0).gameObject.activeSelf);
        Assert.Matches("Plays note[123]", output);
        // With sound off, a second tap still scores but prints no "Plays" line.
        Constants.isSoundOn = false;
        Assert.DoesNotContain("Plays", Tap(Constants.BLACK_TILE_TAG).output);
        Assert.Equal("2", Score());
    }

    [Fact]
    public void TapOnWhiteTileEndsRoundAndSavesBestScore()
    {
        StartRound();
        // Each case gives the saved best, the expected last score, the expected best and the
        // title. Two black taps then a white always give a last score of "2". A blank or lower
        // saved best shows HIGH SCORE, an equal one shows GAME OVER, and a higher saved "3" is
        // kept.
        foreach (var (saved, last, best, title) in new[] { ("", "2", "2", "HIGH SCORE"), ("1", "2", "2", "HIGH SCORE"), ("2", "2", "2", "GAME OVER"), ("3", "2", "3", "GAME OVER") })
        {
            PlayerPrefs.SetString(Constants.BEST_SCORE_PREF, saved);
            TapBlacks(2);
            var (tile, output) = Tap(Constants.WHITE_TILE_TAG);
            Assert.Contains("Plays gameOver", output);
            Assert.Equal(RED, tile.GetComponent<SpriteRenderer>().color);
            Assert.True(Constants.isGameOver && Shown("GameOverPanel"));
            Assert.Equal((last, best, title), (Label("LastScore"), Label("BestScore"), Find("Title").GetComponent<TextMesh>().text));
            Assert.Equal(best, PlayerPrefs.GetString(Constants.BEST_SCORE_PREF));
            // Starts the next round and waits out its countdown before the next case sets the
            // pref.
            Do("tap -1 -1", "wait 3.1");
        }
    }

    [Fact]
    public void MissedBlackTileEndsRoundAndBlinks()
    {
        PlayerPrefs.SetString(Constants.BEST_SCORE_PREF, "5");
        StartRound();
        // With no taps, 0.5 s after the countdown the lowest black tile is missed, ending the
        // round with score 0 and leaving the saved 5 untouched.
        Do("wait 0.5");
        Assert.True(Constants.isGameOver && Shown("GameOverPanel"));
        Assert.Equal(("0", "5", "5"), (Label("LastScore"), Label("BestScore"), PlayerPrefs.GetString(Constants.BEST_SCORE_PREF)));
        SpriteRenderer tile = Engine.objects.Select(o => o.GetComponent<SpriteRenderer>()).First(r => r != null && r.sprite.name == "gameOverTile");
        Color before = tile.color;
        // Steps in 0.01 s waits, at most 40 of them, until the first colour change, so the next
        // waits line up with the blink phases.
        for (int frame = 0; frame < 40 && tile.color.Equals(before); frame++)
        {
            Do("wait 0.01");
        }
        Do("wait 0.25");
        Color first = tile.color;
        Do("wait 0.5");
        Assert.Equal(new[] { RED, new Color(0, 0, 0) }.Except(new[] { first }).Single(), tile.color);
        Do("wait 0.5");
        Assert.Equal(first, tile.color);
    }

    [Fact]
    public void SpeedRisesEveryElevenTapsUpToTwelve()
    {
        StartRound();
        // Integer division: taps 1–10 give 9, 11 gives 10, 22 gives 11, 33 gives 12, and 44 would
        // give 13 but is capped at 12.
        for (int taps = 1; taps <= 44; taps++)
        {
            TapBlacks(1);
            Do("wait 0.05");
            Assert.Equal(Math.Min(9 + taps / 11, 12), Constants.tileVelocity);
        }
    }

    [Fact]
    public void PauseFreezesTimeAndIgnoresTiles()
    {
        StartRound();
        // Pauses three ways: the pause button at (2.3, 4.5), a click on Pause, and the back key.
        foreach (string pause in new[] { "tap 2.3 4.5", "click Pause", "back" })
        {
            Do(pause);
            Assert.True(Constants.isGamePaused && Shown("PausedPanel") && !Shown("PauseButton"));
            Assert.Equal(0, Time.timeScale);
            Tap(Constants.BLACK_TILE_TAG);
            // The tap during the pause is ignored, so the score keeps its initial "00" text.
            Assert.Equal("00", Score());
            // Restarts from the pause panel and waits out the new countdown before trying the next
            // way.
            Do("tap 0 -4.5", "wait 3.1");
        }
    }

    [Fact]
    public void ResumeRunsCountdownAndPlayGoesOn()
    {
        StartRound();
        // Resumes either with the button at (-1.8, -4.5) or with back. One second in, the
        // countdown is still running with time frozen; 2.1 s more brings timeScale back to 1.
        foreach (string resume in new[] { "tap -1.8 -4.5", "back" })
        {
            string score = Score();
            Do("click Pause", resume, "wait 1");
            Assert.True(Shown("Countdown") && !Shown("PausedPanel") && Shown("PauseButton"));
            Assert.Equal(0, Time.timeScale);
            Do("wait 2.1");
            Assert.Equal(1, Time.timeScale);
            TapBlacks(1);
            Assert.NotEqual(score, Score());
        }
    }

    [Fact]
    public void RestartReloadsTheRoundWithStaticsResetAndEndsItOnce()
    {
        StartRound();
        MainSceneManager first = Engine.Find<MainSceneManager>();
        Do("click Pause", "tap 0 -4.5");
        // The old manager compares equal to null once its scene is replaced, while the reloaded
        // scene has a new one.
        Assert.True(first == null && Engine.Find<MainSceneManager>() != null);
        Assert.Equal((false, 1f), (Constants.isGamePaused, Time.timeScale));
        // Four seconds covers the 3 s countdown plus a missed tile; showAds at 1 shows the game
        // over was counted once.
        Do("wait 4");
        Assert.True(Constants.isGameOver);
        Assert.Equal(1, Constants.showAds);
    }

    [Fact]
    public void HomeLoadsMenuWithSavedBestScore()
    {
        StartRound();
        TapBlacks(3);
        Tap(Constants.WHITE_TILE_TAG);
        // Home at (1, -1) loads the menu, which shows the best score of 3 saved when the round
        // ended.
        Do("tap 1 -1");
        Assert.Equal("MenuScene", Engine.sceneName);
        Assert.Equal("3", Find("BestScore").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void InterstitialShowsOnEverySecondGameOverAcrossRounds()
    {
        // showAds starts at 0 from the constructor. The counter survives the trip through the
        // menu, so the first game over shows no interstitial, the second does, and the third does
        // not.
        StartRound();
        Assert.DoesNotContain("Interstitial shown", Tap(Constants.WHITE_TILE_TAG).output);
        Do("tap 1 -1", "click Play", "wait 3.1");
        Assert.Contains("Interstitial shown for YOUR_INTERSTITIAL_AD_UNIT_ID", Tap(Constants.WHITE_TILE_TAG).output);
        Do("tap -1 -1", "wait 3.1");
        Assert.DoesNotContain("Interstitial shown", Tap(Constants.WHITE_TILE_TAG).output);
    }
}
