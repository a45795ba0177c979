/*
 * Spawns one tileObject at this object's position whenever Constants.canGenerateWhite is raised
 * and the game is not over, clearing the flag first so one raise gives one tile.
 */
using UnityEngine;
using AssemblyCSharp;

public class TileGenerator : MonoBehaviour {

    public GameObject tileObject;
    private int posints;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void FixedUpdate()
    {
        if(!Constants.isGameOver && Constants.canGenerateWhite)
        {
            Constants.canGenerateWhite = false;
            GenerateTile();
        }
    }

    private void GenerateTile()
    {
        Instantiate(tileObject,this.transform.position,Quaternion.identity);
    }
}
