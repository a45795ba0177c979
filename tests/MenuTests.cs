/*
 * Checks the menu scene: the prefs and best score read on opening, the layout chosen from the
 * screen size, the setting toggles, Play, and the back-key rate and exit prompts. Each Open builds
 * the menu again, and Open with width, height and dpi strings runs it on that screen. Prefs
 * written before an Open are what the menu reads.
 */
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {

    /// <summary>
    /// Button state is shown only by the sprite name on its Image.
    /// </summary>
    static string Sprite(string button)
    {
        return Find(button).GetComponent<Image>().sprite.name;
    }

    [Fact]
    public void OpeningLoadsPrefsBestScoreAndLayout()
    {
        Open();
        // On a fresh install both prefs are blank and come back as "ok", so sound and music start
        // on and the best score shows as "000".
        Assert.Equal(("ok", "ok"), (PlayerPrefs.GetString(Constants.SOUND_PREF), PlayerPrefs.GetString(Constants.MUSIC_PREF)));
        Assert.True(Constants.isSoundOn && Constants.isMusicOn && Camera.main.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(("soundOn", "musicOn"), (Sprite("SoundButton"), Sprite("MusicButton")));
        Assert.Equal("000", Find("BestScore").GetComponent<TextMesh>().text);
        Assert.Equal(5, Camera.main.orthographicSize);

        // Both "no" and "off" read as off; the saved best "42" is shown as it is.
        PlayerPrefs.SetString(Constants.SOUND_PREF, "no");
        PlayerPrefs.SetString(Constants.MUSIC_PREF, "off");
        PlayerPrefs.SetString(Constants.BEST_SCORE_PREF, "42");
        // A 1536×2048 screen at 264 dpi gets the tablet layout: Settings moves to
        // TabletSettingPosition and the camera size is 6 instead of 5.
        Open("1536", "2048", "264");
        Assert.False(Constants.isSoundOn || Constants.isMusicOn || Camera.main.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(("soundOff", "musicOff"), (Sprite("SoundButton"), Sprite("MusicButton")));
        Assert.Equal("42", Find("BestScore").GetComponent<TextMesh>().text);
        Assert.Equal(Find("TabletSettingPosition").transform.position, Find("Settings").transform.position);
        Assert.Equal(6, Camera.main.orthographicSize);
    }

    [Fact]
    public void SettingButtonShowsAndHidesTheSettingButtons()
    {
        Open();
        Do("click Setting");
        Assert.True(Shown("SettingButtons"));
        Do("click Setting");
        Assert.False(Shown("SettingButtons"));
    }

    [Fact]
    public void SoundButtonFlipsAndSavesSound()
    {
        Open();
        Do("click Setting", "click Sound");
        Assert.Equal(("no", false, "soundOff"), (PlayerPrefs.GetString(Constants.SOUND_PREF), Constants.isSoundOn, Sprite("SoundButton")));
        Do("click Sound");
        Assert.Equal(("ok", true, "soundOn"), (PlayerPrefs.GetString(Constants.SOUND_PREF), Constants.isSoundOn, Sprite("SoundButton")));
    }

    [Fact]
    public void MusicButtonFlipsSavesAndPlaysMusic()
    {
        Open();
        Do("click Setting", "click Music");
        Assert.Equal(("no", false, "musicOff"), (PlayerPrefs.GetString(Constants.MUSIC_PREF), Camera.main.GetComponent<AudioSource>().isPlaying, Sprite("MusicButton")));
        Do("click Music");
        Assert.Equal(("ok", true, "musicOn"), (PlayerPrefs.GetString(Constants.MUSIC_PREF), Camera.main.GetComponent<AudioSource>().isPlaying, Sprite("MusicButton")));
    }

    [Fact]
    public void PlayLoadsMainScene()
    {
        Open();
        Do("click Play");
        Assert.Equal("MainScene", Engine.sceneName);
    }

    [Fact]
    public void BackShowsRatePromptOnFirstPressOfAVisitUnlessRatedElseExitPrompt()
    {
        Open();
        // The first back press of each Open shows the rate prompt, and the next one shows the exit
        // prompt. A new Open shows the rate prompt again until RATE_PREF is "ok".
        Do("back");
        Assert.True(Shown("RatePrompt") && !Shown("ExitPrompt"));
        Do("click RateCancel", "back");
        Assert.True(Shown("ExitPrompt") && !Shown("RatePrompt"));
        Open();
        Do("back");
        Assert.True(Shown("RatePrompt"));
        PlayerPrefs.SetString(Constants.RATE_PREF, "ok");
        Open();
        Do("back");
        Assert.True(Shown("ExitPrompt") && !Shown("RatePrompt"));
    }

    [Fact]
    public void RatePromptOkOpensStoreAndSavesCancelHides()
    {
        Open();
        Do("back");
        // OpenURL only prints, so the store link is checked in the console output.
        Assert.Contains("Opens https://play.google.com/store/apps/details?id=", Do("click RateOk"));
        Assert.Equal("ok", PlayerPrefs.GetString(Constants.RATE_PREF));
        Assert.False(Shown("RatePrompt"));
        // Clears the "ok" just saved, since otherwise back would skip the rate prompt; cancel must
        // leave the pref blank.
        PlayerPrefs.DeleteAll();
        Open();
        Do("back", "click RateCancel");
        Assert.Equal("", PlayerPrefs.GetString(Constants.RATE_PREF));
        Assert.False(Shown("RatePrompt"));
    }

    [Fact]
    public void ExitPromptOkQuitsCancelHides()
    {
        // A rated app goes straight to the exit prompt on back.
        PlayerPrefs.SetString(Constants.RATE_PREF, "ok");
        Open();
        Do("back", "click ExitCancel");
        Assert.False(Shown("ExitPrompt") || Engine.quit);
        // ExitOk calls Application.Quit, which prints "Quits" and sets Engine.quit; the GameTest
        // constructor resets that flag for the next test.
        Assert.Contains("Quits", Do("back", "click ExitOk"));
        Assert.True(!Shown("ExitPrompt") && Engine.quit);
    }
}
