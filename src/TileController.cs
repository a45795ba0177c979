using AssemblyCSharp;
using UnityEngine;

public class TileController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Every physics step sets the downward speed to the shared tile speed and keeps x. Once the
    /// game is over the tile stops dead.
    /// </summary>
    void FixedUpdate()
    {
        if(!Constants.isGameOver)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x,- Constants.tileVelocity);
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        }
    }
}
