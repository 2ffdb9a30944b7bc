using UnityEngine;

/// <summary>
/// Reads the flags that LevelStatus sets: parking at the current point counts the step, and the
/// last step unlocks the next level and completes this one.
/// </summary>
public class GameplayController2 : MonoBehaviour {

	public Objectives objectives;
	public GameObject levels;
	private Objectives2 myObjectives;

	void Start () {
		myObjectives = levels.transform.GetChild(PlayerPrefs.GetInt("LevelID") - 1).GetChild(1).gameObject.GetComponent<Objectives2>();
	}

	void Update () {
		if (LevelStatus.isFrontColliderTriggered && LevelStatus.isRearColliderTriggered && (LevelStatus.isPickPoint || LevelStatus.isDropPoint)) {
			LevelStatus.isPickPoint = false;
			LevelStatus.isDropPoint = false;
			objectives.pickDropCamera.SetActive(true);
			objectives.mainCamera.GetComponent<Camera>().enabled = false;
			objectives.StartCoroutine("StopLimo");
			objectives.StartCoroutine("StartLimo");
			myObjectives.objectiveDone = myObjectives.objectiveDone + 1;
			myObjectives.parkingObjectiveDone = myObjectives.parkingObjectiveDone + 1;
		}

		if (myObjectives.isAllObjectivesDone) {
			int next = PlayerPrefs.GetInt("LevelID") + 1;
			if (next > PlayerPrefs.GetInt("UnlockedLevel") && next <= levels.transform.childCount) {
				PlayerPrefs.SetInt("UnlockedLevel", next);
			}
			objectives.StartCoroutine("LevelComplete");
			enabled = false;
		}
	}
}
