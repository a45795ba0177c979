using UnityEngine;
using AssemblyCSharp;

public class BlackTileGenerator : MonoBehaviour {

	public GameObject tileObject;

    int posints = 0;

    // Use this for initialization
    void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void FixedUpdate()
    {
        if (Constants.canGenerateBlack)
        {
            // Cleared before spawning so each request yields exactly one tile, even though
            // FixedUpdate runs every physics step.
            Constants.canGenerateBlack = false;
            GenerateTile();
        }
    }


    void GenerateTile()
    {
        Instantiate(tileObject, transform.position, Quaternion.identity);
    }
}
