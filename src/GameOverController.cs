/*
 * When a collider tagged GAME_OVER_DETECTOR enters this trigger, it sets the shared game-over
 * flag, posts IS_GAME_OVER, and swaps the sprite on that collider's parent. It then blinks the
 * parent between two colors every half second.
 */
using UnityEngine;
using AssemblyCSharp;

public class GameOverController : MonoBehaviour {

    public Sprite gameOverSprite;
    public Color gameOverColor;
    public Color normalColor;

    GameObject gameOverObject;

    /// <summary>
    /// The parity picks the next color. Starting at 2, the first call applies normalColor.
    /// </summary>
    int n = 2;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals(Constants.GAME_OVER_DETECTOR))
        {
            Constants.isGameOver = true;
            NotificationCenter.DefaultCenter().PostNotification(this, Constants.IS_GAME_OVER);
            gameOverObject = other.transform.parent.gameObject;
            gameOverObject.GetComponent<SpriteRenderer>().sprite = gameOverSprite;
            ChangeColor();

        }

    }

    void ChangeColor()
    {
        // Reschedules itself first, so the blinking keeps repeating every 0.5 seconds.
        Invoke("ChangeColor", 0.5f);
        if (n%2==0)
        {
            gameOverObject.GetComponent<SpriteRenderer>().color = normalColor;
            n = 1;
        }
        else
        {
            gameOverObject.GetComponent<SpriteRenderer>().color = gameOverColor;
            n = 2;
        }
    }
}
