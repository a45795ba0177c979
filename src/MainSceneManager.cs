/*
 * Runs the main play scene. Each mouse press is raycast: a black tile scores a point, a white tile
 * ends the game and saves the best score, and tagged buttons pause, resume, restart or go home.
 * Pausing sets Time.timeScale to 0. Resuming starts the Resuming coroutine, which times a
 * three-second Ready/Steady/Go countdown on real time and then restores timeScale. FixedUpdate
 * raises tile speed as points build up. Game state is shared through static Constants fields (game
 * over, paused, countdown showing, tile speed, sound), which TileController and the generators
 * also read.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
public class MainSceneManager : MonoBehaviour {

    /// <summary>
    /// FixedUpdate stops raising speed once velocity reaches this. Tile speed starts at 9 and steps
    /// to 10, 11, then 12, where 12 &lt; 12 fails and the rise stops.
    /// </summary>
    private const float MAX_VELOCITY = 12;
    public GameObject[] levelArray;
    public Sprite touchSprite;
    public Color gameOverColor;
    public Text scoreLabel;
    public Color touchColor;
    public Color readyColor;
    public Color steadyColor;
    public Color goColor;
    public GameObject startObject;
    public GameObject pausedObject;
    public GameObject pauseButton;
    public GameObject gameOverObject;
    public Text gameOverLastScore;
    public Text gameOverBestScore;
    public TextMesh gameOverTitleLabel;
    public GameObject scoreObejct;
    public AudioClip[] clipsArray;
    public AudioClip gameoverClip;
    public AudioSource cameraAudioSource;
    /// <summary>
    /// Threshold that lastPoints must exceed. With 10, a speed step happens on the 11th black tile
    /// since the last step.
    /// </summary>
    private int maxPoints = 10;
    private int points;
    /// <summary>
    /// Black-tile hits since the last speed step. FixedUpdate resets it to 0.
    /// </summary>
    private int lastPoints;
    private float velocity;
    /// <summary>
    /// Stays 0 until the first Update, so the opening freeze and countdown run only once per scene
    /// load.
    /// </summary>
    private int firstTime;
    private AudioSource sceneAudioSource;
    // Use this for initialization
    void Start () {
        Application.targetFrameRate = 60;
        // Loads the interstitial at scene start so ShowAdsOnGameOver can show it at once later.
        EasyGoogleMobileAds.GetInterstitialManager().PrepareInterstitial("YOUR_INTERSTITIAL_AD_UNIT_ID");
        if(!Constants.isMusicOn)
        {
            cameraAudioSource.Stop();
        }
        sceneAudioSource = GetComponent<AudioSource>();
        scoreObejct.SetActive(true);
        pauseButton.SetActive(true);
        scoreLabel.text = "00";
        // Constants fields are static and outlive scene loads, so speed is put back to 9 on every
        // load of this scene.
        Constants.tileVelocity = 9;

         NotificationCenter.DefaultCenter().AddObserver(this, Constants.IS_GAME_OVER);
    }
	
	// Update is called once per frame
	void Update () {
	   
	   // The first frame freezes game time and starts the countdown. Resuming measures real time,
	   // so it keeps running while timeScale is 0.
	   if(firstTime == 0)
       {
           Time.timeScale = 0;
           firstTime = 1;
           Constants.isShowingTimeController = true;
           startObject.SetActive(true);
           ResumeGame();
       }

       // Taps are ignored while the countdown is showing.
       if(!Constants.isShowingTimeController && Input.GetMouseButtonDown(0))
       {
           // A raycast with zero direction at the touch point returns the collider under the
           // pointer, if any.
           RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
           // During play, tile and pause taps are handled. After game over or while paused, the
           // else branch handles the panel buttons instead.
           if(!Constants.isGameOver && !Constants.isGamePaused)
           {
               if(!Constants.isShowingTimeController)
               {
                   if(hit.collider != null && hit.transform.gameObject.tag == Constants.BLACK_TILE_TAG)
                   {
                       // The integer Random.Range excludes its upper bound, so any index of
                       // clipsArray can be picked.
                       int rndClip = UnityEngine.Random.Range(0,clipsArray.Length);
                       PlayAudioClip(clipsArray[rndClip]);
                       points = points + 1;
                       lastPoints = lastPoints + 1;
                       scoreLabel.text = points.ToString();
                       // The tile's first child is hidden and its sprite and colour are swapped so
                       // the hit shows on screen.
                       hit.transform.GetChild(0).gameObject.SetActive(false);
                       hit.transform.gameObject.GetComponent<SpriteRenderer>().sprite = touchSprite;
                       hit.transform.gameObject.GetComponent<SpriteRenderer>().color = touchColor;
                   }
                   else if(hit.collider != null && hit.transform.gameObject.tag == Constants.WHITE_TILE_TAG)
                   {
                       PlayAudioClip(gameoverClip);
                       hit.transform.gameObject.GetComponent<SpriteRenderer>().color = gameOverColor;
                       // Setting isGameOver stops tile movement in TileController and new rows in
                       // TileGenerator.
                       Constants.isGameOver = true;
                       gameOverObject.SetActive(true);
                       SaveLastScore();
                   }
                   else if(hit.collider != null && hit.transform.gameObject.tag == Constants.PAUSE_BUTTON_TAG)
                   {
                       Constants.isGamePaused = true;
                       Time.timeScale = 0;
                       pauseButton.SetActive(false);
                       pausedObject.SetActive(true);
                   }
               }
           }
           else
           {
               if(hit.collider != null && hit.transform.gameObject.tag == Constants.RESTART_BUTTON_TAG)
               {
                   // Static state is reset and timeScale restored before reloading, because both
                   // outlive the scene and timeScale is 0 while paused.
                   Constants.ResetVariables();
                   Time.timeScale = 1;
                   Application.LoadLevel("MainScene");
               }
               else if(hit.collider != null && hit.transform.gameObject.tag == Constants.HOME_BUTTON_TAG)
               {
                   Constants.ResetVariables();
                   Application.LoadLevel("MenuScene");
                   Debug.Log("Home button");
               }
               else if(hit.collider != null && hit.transform.gameObject.tag == Constants.RESUME_BUTTON_TAG)
               {
                   // Resume does not unfreeze at once. It reruns the countdown, which sets
                   // timeScale back to 1 when it ends.
                   Constants.isGamePaused = false;
                   pausedObject.SetActive(false);
                   pauseButton.SetActive(true);
                   startObject.SetActive(true);
                   Constants.isShowingTimeController = true;
                   ResumeGame();
               }
           }
       }

       // The Android back key toggles pause, but not during the countdown or after game over.
       if(!Constants.isGameOver && !Constants.isShowingTimeController && Application.platform == RuntimePlatform.Android)
       {
           if(Input.GetKeyDown(KeyCode.Escape))
           {
               if(!Constants.isGamePaused)
               {
                   Constants.isGamePaused = true;
                   Time.timeScale = 0;
                   pauseButton.SetActive(false);
                   pausedObject.SetActive(true);
               }
               else
               {
                   Constants.isGamePaused = false;
                   Constants.isShowingTimeController = true;
                   pauseButton.SetActive(true);
                   pausedObject.SetActive(false);
                   startObject.SetActive(true);
                   ResumeGame();
               }
           }
       }
	}

    /// <summary>
    /// Plays only when sound is enabled. The new clip replaces whatever this single source was
    /// playing.
    /// </summary>
    private void PlayAudioClip(AudioClip clip)
    {
        if(Constants.isSoundOn)
        {
            sceneAudioSource.clip = clip;
            sceneAudioSource.Play();
            sceneAudioSource.loop = false;
            sceneAudioSource.volume = 1;
        }
    }

    

    /// <summary>
    /// Reads the score from scoreLabel.text, not from points. Example: stored "25" with label "30"
    /// saves "30" and shows HIGH SCORE with 30 twice. Label "20" shows last 20 and best 25. An
    /// empty stored value makes the first finished game the high score.
    /// </summary>
    private void SaveLastScore()
    {
        pauseButton.SetActive(false);
        scoreObejct.SetActive(false);
        if(!PlayerPrefs.GetString(Constants.BEST_SCORE_PREF).Equals(string.Empty))
        {
            int previousScore = int.Parse(PlayerPrefs.GetString(Constants.BEST_SCORE_PREF));
            int lastScore = int.Parse(scoreLabel.text);
            if(lastScore> previousScore)
            {
                PlayerPrefs.SetString(Constants.BEST_SCORE_PREF,lastScore.ToString());
                gameOverTitleLabel.text = "HIGH SCORE";
                gameOverLastScore.text = lastScore.ToString();
                gameOverBestScore.text = lastScore.ToString();
            }
            else
            {
                gameOverLastScore.text = lastScore.ToString();
                gameOverBestScore.text = previousScore.ToString();
            }
        }
        else
        {
            PlayerPrefs.SetString(Constants.BEST_SCORE_PREF,scoreLabel.text);
            gameOverLastScore.text = scoreLabel.text;
            gameOverBestScore.text = scoreLabel.text;
            gameOverTitleLabel.text = "HIGH SCORE";
        }
        ShowAdsOnGameOver();
    }

    void FixedUpdate()
    {
        if(velocity < MAX_VELOCITY)
        {
            // Example: after the 11th hit, lastPoints is 11 > 10, so tileVelocity goes 9 → 10 and
            // velocity mirrors it.
            if(maxPoints < lastPoints)
            {
                lastPoints = 0;
                maxPoints = 10;
                Constants.tileVelocity = Constants.tileVelocity + 1;
                velocity = Constants.tileVelocity;
                Debug.Log("Enter here in velocity : " + Constants.tileVelocity.ToString());
            }
        }
    }


    public void ResumeGame()
    {
        StartCoroutine(Resuming());
    }

    /// <summary>
    /// All three deadlines are set from one real-time reading. Example: 0.5 s in shows Ready, 1.5 s
    /// Steady, 2.5 s Go, and the loop ends at 3 s, yielding once per frame.
    /// </summary>
    IEnumerator Resuming()
    {
      
        float pauseTime = Time.realtimeSinceStartup + 3f;
        float number3 = Time.realtimeSinceStartup + 1f;
        float number2 = Time.realtimeSinceStartup + 2f;
        float number1 = Time.realtimeSinceStartup + 3f;
        while (Time.realtimeSinceStartup < pauseTime)
        {
            if (Time.realtimeSinceStartup <= number3)
            {
                startObject.GetComponent<Text>().text = "Ready";
                startObject.GetComponent<Text>().color = readyColor;
            }
            else if (Time.realtimeSinceStartup <= number2)
            {
                startObject.GetComponent<Text>().text = "Steady";
                startObject.GetComponent<Text>().color = steadyColor;
            }
            else if (Time.realtimeSinceStartup <= number1)
            {
                startObject.GetComponent<Text>().text = "Go";
                startObject.GetComponent<Text>().color = goColor;
            }
            yield return null;
        }
        startObject.SetActive(false);
        Constants.isShowingTimeController = false;
        // StartGame sets timeScale to 1 again. Invoke counts its one-second delay in scaled time.
        Invoke("StartGame", 1f);
        Time.timeScale = 1;
        Constants.isShowingTimeController = false;
    }

    void CheckGameOver()
    {
        gameOverObject.SetActive(true);
        SaveLastScore();
    }
    private void StartGame()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Pauses the same way as tapping the pause-tagged object, but does nothing after game over.
    /// </summary>
    public void ClickOnPauseButton()
    {
        if(!Constants.isGameOver)
        {
            Constants.isGamePaused = true;
            Time.timeScale = 0;
            pausedObject.SetActive(true);
            pauseButton.SetActive(false);
        }
    }
    /// <summary>
    /// Counts game overs in a static field that persists across restarts, so the ad shows on every
    /// second one. Example: 1 shows nothing; 2 shows the ad and resets to 0.
    /// </summary>
    private void ShowAdsOnGameOver()
    {
        Constants.showAds = Constants.showAds + 1;
        if(Constants.showAds == 2)
        {
            EasyGoogleMobileAds.GetInterstitialManager().ShowInterstitial();
            Constants.showAds = 0;
        }
    }
}
