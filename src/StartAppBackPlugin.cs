using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartApp.StartAppWrapper.loadAd ();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)){
			// A false result means StartApp showed nothing on back press, so the app quits.
			if(StartApp.StartAppWrapper.onBackPressed(gameObject.name)==false)
				exit();
			}
	}

	void exit(){
		Application.Quit();
		}

}
