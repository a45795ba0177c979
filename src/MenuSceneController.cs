/*
 * Sets up the menu scene. It loads sound, music and best-score settings from PlayerPrefs into
 * static Constants flags and icons, and handles the settings, play, rate and exit buttons.
 * Settings are stored as the strings "ok" and "no". An empty string means never set, so Start
 * writes "ok" and both default to on. On Android the back key shows the rate prompt once per menu
 * visit until rating is done, and the exit prompt otherwise.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
public class MenuSceneController : MonoBehaviour {
    public GameObject buttonObject;
    public Sprite soundOnSprite;
    public Sprite soundOffSprite;
    public Sprite musicOnSprite;
    public Sprite musicOffSprite;
    public Image soundImage;
    public Image musicImage;
    public TextMesh bestScoreLabel;
    public Transform tabletScorePosition;
    public Transform tabletSettingPosition;
    public GameObject settingObject;
    public GameObject scoreObject;
    public GameObject rateObject;
    public GameObject exitObject;
    public AudioSource cameraAudioSource;
    /// <summary>
    /// Tracks whether buttonObject is shown, so ClickOnSettingButton can toggle it.
    /// </summary>
    private bool isSettingShowing;
    /// <summary>
    /// An instance field, so it resets each time the menu scene loads and the rate prompt can
    /// return on a later visit.
    /// </summary>
    private bool isRateShowed;
	// Use this for initialization
	void Start () {
        // A diagonal over 6.5 inches counts as a tablet. Example: 1080x1920 at 440 dpi gives about
        // 2.45 by 4.36 inches, a diagonal near 5.0, so it is a phone and the camera size is set to
        // 5.
        if (DeviceDiagonalSizeInInches() > 6.5f)
        {
            settingObject.transform.position = tabletSettingPosition.position;
        }
        else
        {
            Camera.main.orthographicSize = 5f;
        }
        // Any stored value other than "ok" counts as off.
        if(!PlayerPrefs.GetString(Constants.SOUND_PREF).Equals(string.Empty))
        {
            if(PlayerPrefs.GetString(Constants.SOUND_PREF).Equals("ok"))
            {
                Constants.isSoundOn=true;
                soundImage.sprite = soundOnSprite;
            }
            else
            {
                Constants.isSoundOn=false;
                soundImage.sprite = soundOffSprite;
            }
        }
        else
        {
            PlayerPrefs.SetString(Constants.SOUND_PREF,"ok");
            soundImage.sprite = soundOnSprite;
            Constants.isSoundOn=true;
        }

        if(!PlayerPrefs.GetString(Constants.MUSIC_PREF).Equals(string.Empty))
        {
            if(PlayerPrefs.GetString(Constants.MUSIC_PREF).Equals("ok"))
            {
                Constants.isMusicOn= true;
                musicImage.sprite = musicOnSprite; 
            }
            else
            {
                Constants.isMusicOn= false;
                musicImage.sprite = musicOffSprite; 
                // Music that is off is stopped right away on the camera's audio source.
                cameraAudioSource.Stop();
            }
        }
        else
        {
            PlayerPrefs.SetString(Constants.MUSIC_PREF,"ok");
            musicImage.sprite = musicOnSprite; 
            Constants.isMusicOn= true;
        }
        // The stored string is shown as is. "000" appears only when no score has been saved.
        if(!PlayerPrefs.GetString(Constants.BEST_SCORE_PREF).Equals(string.Empty))
        {
            bestScoreLabel.text = PlayerPrefs.GetString(Constants.BEST_SCORE_PREF);

        }
        else
        {
            bestScoreLabel.text = "000";
        }
	}
	
	// Update is called once per frame
	void Update () {
	   if(Application.platform == RuntimePlatform.Android)
       {
           if(Input.GetKeyDown(KeyCode.Escape))
           {
                // RATE_PREF is written only by ClickOnRateOkButton, so once the player has rated,
                // back goes straight to the exit prompt.
                if(!PlayerPrefs.GetString(Constants.RATE_PREF).Equals(string.Empty))
                {
                    exitObject.SetActive(true);
                }
                else
                {

                    if(!isRateShowed)
                    {
                        rateObject.SetActive(true);
                        isRateShowed = true;
                    }
                    else
                    {
                        exitObject.SetActive(true);
                    }
                }
           }
       }
	}

    public void ClickOnSettingButton()
    {
        if(!isSettingShowing)
        {
            buttonObject.SetActive(true);
            isSettingShowing = true;
        }
        else
        {
            buttonObject.SetActive(false);
            isSettingShowing = false;
        }
    }

    /// <summary>
    /// The preference and the Constants flag are set together, so the main scene reads the new
    /// setting without reloading PlayerPrefs.
    /// </summary>
    public void ClickOnSoundButton()
    {
        if(!Constants.isSoundOn)
        {
            PlayerPrefs.SetString(Constants.SOUND_PREF,"ok");
            soundImage.sprite = soundOnSprite;
            Constants.isSoundOn=true;
        }
        else
        {
            PlayerPrefs.SetString(Constants.SOUND_PREF,"no");
            soundImage.sprite = soundOffSprite;
            Constants.isSoundOn=false;
        }
    }

    /// <summary>
    /// Unlike sound, music also starts or stops at once on the camera source.
    /// </summary>
    public void ClickOnMusicButton()
    {
        if(!Constants.isMusicOn)
        {
            PlayerPrefs.SetString(Constants.MUSIC_PREF,"ok");
            musicImage.sprite = musicOnSprite;
            cameraAudioSource.Play();
            Constants.isMusicOn=true;
        }
        else
        {
            PlayerPrefs.SetString(Constants.MUSIC_PREF,"no");
            musicImage.sprite = musicOffSprite;
           cameraAudioSource.Stop();
            Constants.isMusicOn=false;
        }
    }

    public void ClickOnPlayButton()
    {
        Application.LoadLevel ("MainScene");
    }

    /// <summary>
    /// Pixels divided by dots per inch give inches, and Pythagoras gives the diagonal. If
    /// Screen.dpi is 0, the float divisions give infinity and the device counts as a tablet.
    /// </summary>
    public static float DeviceDiagonalSizeInInches ()
    {
        float screenWidth = Screen.width / Screen.dpi;
        float screenHeight = Screen.height / Screen.dpi;
        float diagonalInches = Mathf.Sqrt (Mathf.Pow (screenWidth, 2) + Mathf.Pow (screenHeight, 2));

        Debug.Log ("Getting device inches: " + diagonalInches);
        return diagonalInches;
    }

    /// <summary>
    /// Marks rating as done after opening the store page, so the rate prompt is not offered again.
    /// </summary>
    public void ClickOnRateOkButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
        PlayerPrefs.SetString(Constants.RATE_PREF,"ok");
        rateObject.SetActive(false);
    }

    public void ClickOnRateCancelButton()
    {
        rateObject.SetActive(false);
    }

    public void ClickOnExitOkButton()
    {
        exitObject.SetActive(false);
        Application.Quit();
    }

    public void ClickOnExitCancelButton()
    {
        exitObject.SetActive(false);
    }
}
