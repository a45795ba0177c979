/*
 * When a collider tagged TILE_GENERATOR_CHECK_TAG enters this trigger, the four assigned objects
 * are shuffled across four position Transforms. Then four Constants flags are raised;
 * TileGenerator, WhiteTileGenerator and WhiteTileGeneratorTwo each poll one of these in
 * FixedUpdate. ChangePosition picks one of four fixed layouts at random. The black object sits in
 * a different position in each layout, and every layout gives each object its own position.
 */
using System;
using AssemblyCSharp;
using UnityEngine;

public class TileGeneratorController : MonoBehaviour {

    public Transform positionOne;
    public Transform positionTwo;
    public Transform positionThree;
    public Transform positionFour;
    public GameObject whiteNormalObject;
    public GameObject whiteObject;
    public GameObject blackObject;
    public GameObject whiteNoramlObject2;
    private int points;
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag.Equals(Constants.TILE_GENERATOR_CHECK_TAG))
        {
            // Objects are moved before the flags are raised, so a generator that spawns at its own
            // position on its next FixedUpdate uses the new layout.
            ChangePosition();
            Constants.canGenerateBlack = true;
            Constants.canGenerateWhite = true;
            Constants.canGenerateWhiteNormal = true;
            Constants.canGenerateWhiteTwo = true;
        }
    }

    private void ChangePosition()
    {
        // The integer Random.Range excludes 4, so rnd is 0 to 3, one case per layout.
        int rnd = UnityEngine.Random.Range(0,4);
        switch(rnd)
        {
        case 0:
            {
                // Only x and y come from the target Transform. Each object keeps its own z, so
                // depth ordering does not change.
                blackObject.transform.position =new Vector3(positionOne.position.x,positionOne.position.y,blackObject.transform.position.z);
                whiteNormalObject.transform.position = new Vector3(positionTwo.position.x,positionTwo.position.y,whiteNormalObject.transform.position.z);
                whiteObject.transform.position = new Vector3(positionThree.position.x,positionThree.position.y,whiteObject.transform.position.z);
                whiteNoramlObject2.transform.position = new Vector3(positionFour.position.x,positionFour.position.y,whiteNoramlObject2.transform.position.z);
            }
            break;
        case 1:
            {
                 // Black goes to position two, with the others on three, one and four.
                 blackObject.transform.position =new Vector3(positionTwo.position.x,positionTwo.position.y,blackObject.transform.position.z);
                whiteNormalObject.transform.position = new Vector3(positionThree.position.x,positionThree.position.y,whiteNormalObject.transform.position.z);
                whiteObject.transform.position = new Vector3(positionOne.position.x,positionOne.position.y,whiteObject.transform.position.z);
                whiteNoramlObject2.transform.position = new Vector3(positionFour.position.x,positionFour.position.y,whiteNoramlObject2.transform.position.z);
            }
            break;
        case 2:
            {
                 // Black goes to position four, with the others on one, two and three.
                 blackObject.transform.position =new Vector3(positionFour.position.x,positionFour.position.y,blackObject.transform.position.z);
                whiteNormalObject.transform.position =  new Vector3(positionOne.position.x,positionOne.position.y,whiteNormalObject.transform.position.z);
                whiteObject.transform.position = new Vector3(positionTwo.position.x,positionTwo.position.y,whiteObject.transform.position.z);
                whiteNoramlObject2.transform.position =  new Vector3(positionThree.position.x,positionThree.position.y,whiteNoramlObject2.transform.position.z);
            }
            break;
        case 3:
            {
                 // Black goes to position three, with the others on one, two and four.
                 blackObject.transform.position = new Vector3(positionThree.position.x,positionThree.position.y,blackObject.transform.position.z);
                whiteNormalObject.transform.position =  new Vector3(positionOne.position.x,positionOne.position.y,whiteNormalObject.transform.position.z);
                whiteObject.transform.position =  new Vector3(positionTwo.position.x,positionTwo.position.y,whiteObject.transform.position.z);
                whiteNoramlObject2.transform.position =  new Vector3(positionFour.position.x,positionFour.position.y,whiteNoramlObject2.transform.position.z);
            }
            break;
        // Same layout as case 0.
        default:
        {
            blackObject.transform.position = new Vector3(positionOne.position.x,positionOne.position.y,blackObject.transform.position.z);
                whiteNormalObject.transform.position = new Vector3(positionTwo.position.x,positionTwo.position.y,whiteNormalObject.transform.position.z);
                whiteObject.transform.position = new Vector3(positionThree.position.x,positionThree.position.y,whiteObject.transform.position.z);
                whiteNoramlObject2.transform.position = new Vector3(positionFour.position.x,positionFour.position.y,whiteNoramlObject2.transform.position.z);
        }
            break;
        }
     }
}
