/*
 * Spawns one tileObject at this object's position whenever Constants.canGenerateWhiteNormal is
 * raised, clearing the flag first. Unlike TileGenerator, it does not check isGameOver.
 */
using UnityEngine;
using AssemblyCSharp;

public class WhiteTileGenerator : MonoBehaviour {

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
        if(Constants.canGenerateWhiteNormal)
        {
            Constants.canGenerateWhiteNormal = false;
            GenerateTile();
        }
    }

    private void GenerateTile()
    {
        Instantiate(tileObject,this.transform.position,Quaternion.identity);
    }
}
