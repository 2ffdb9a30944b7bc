/*
 * Tracks in static flags where the bus stands: inside the front or rear stop colliders, or at the
 * current parking point while the level's objective step is a pick or a drop. Start finds this
 * level's Objectives2 from the saved LevelID. Each trigger stay then compares the touched tag with
 * that component's current parking point and step.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelStatus : MonoBehaviour {

    static public bool isFrontColliderTriggered = false;
    static public bool isRearColliderTriggered = false;
  
    private Objectives2 myObjectives;
    public GameObject levels;
    private int level_no;
    public static bool isPickPoint;
    public static bool isDropPoint;


    public GameplayController2 gamePlayCont;

    // Use this for initialization
    void Start () {

        isFrontColliderTriggered = false;
        isRearColliderTriggered = false;
        level_no = PlayerPrefs.GetInt("LevelID");
        // Levels are children of levels in order, with the objectives on child 1; LevelID 3 reads
        // child 2, then its child 1.
        myObjectives = levels.transform.GetChild(level_no -1).GetChild(1).gameObject.GetComponent<Objectives2>();

    }
	

	void OnTriggerStay(Collider other)
    {
        

        
        if (other.GetComponent<Collider>().tag == "StopFrontCollider")
        {
            isFrontColliderTriggered = true;
        }
        if (other.GetComponent<Collider>().tag == "StopRearCollider")
        {
            isRearColliderTriggered = true;
        }


        if (PlayerPrefs.GetInt("LevelID")==level_no && myObjectives.objectiveDone < myObjectives.totalObjectives)
        {

            // Only the current parking point's tag counts, and only when the current step is
            // "Pick"; once every objective is done nothing is read.
            if (other.GetComponent<Collider>().tag == myObjectives.parkingPointArray[myObjectives.parkingObjectiveDone].tag && myObjectives.objectiveSeq[myObjectives.objectiveDone].Equals("Pick") )
            {

                // The pick and drop flags are only ever set in this class, never cleared here.
                isPickPoint = true;

            }

            if (other.GetComponent<Collider>().tag == myObjectives.parkingPointArray[myObjectives.parkingObjectiveDone].tag && myObjectives.objectiveSeq[myObjectives.objectiveDone].Equals("Drop"))
            {
                isDropPoint = true;
            } 
        }
       
    }

    /// <summary>
    /// Clears only the front and rear flags when the bus leaves a stop collider.
    /// </summary>
    void OnTriggerExit (Collider other)
    {
        if (other.GetComponent<Collider>().tag == "StopFrontCollider")
        {
            isFrontColliderTriggered = false;
            print("player is out from the front trigger");
        }
        if (other.GetComponent<Collider>().tag == "StopRearCollider")
        {
            isRearColliderTriggered = false;
            print("player is out from the back trigger");
        }
    }
}
