/*
 * Holds one level's objective data set in the inspector: the parking points in visit order, the
 * pick or drop step for each objective, and progress counters. Start sets the objective total from
 * the parking point count. Update raises isAllObjectivesDone once objectiveDone reaches that
 * total.
 */
using UnityEngine;

public class Objectives2 : MonoBehaviour {

    public GameObject[] parkingPointArray;
    public GameObject[] arrowDirection;
    public int totalObjectives;
    public int objectiveDone;
    public int parkingObjectiveDone;
    public int arrowDirectionDone;
    public bool isAllObjectivesDone;
    public string[] objectiveSeq;

    public GameObject[] parking_array;

    public GameObject[] pickPoint1Pass_array;
    public GameObject[] pickPoint2Pass_array;
    public GameObject[] pickPoint3Pass_array;

    public GameObject[] dropPoint1Pass_array;
    public GameObject[] dropPoint2Pass_array;
    public GameObject[] dropPoint3Pass_array;

    // Use this for initialization
    void Start () {

        totalObjectives = parkingPointArray.Length;
        Debug.Log("TOTAL OBJECTIVES:  " + totalObjectives + "PARKING POINT ARRAY: " + parkingPointArray.Length);
        
    }
	
	// Update is called once per frame
	void Update () {
	
        


        if (totalObjectives == objectiveDone)
        {
            // Stays true once set; nothing in this class clears it.
            isAllObjectivesDone = true;
        }
	}
}
