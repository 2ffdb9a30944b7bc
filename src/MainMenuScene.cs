/*
 * Runs the main menu. Escape opens an exit dialogue and asks the ads object for an interstitial,
 * and the dialogue buttons either quit or close it. The other buttons load the level picker, open
 * more apps or open the store page.
 */
using UnityEngine;

public class MainMenuScene : MonoBehaviour {
	

	public GameObject moreAppBtn;
	public GameObject playBtn;
	public GameObject exitDialogue;
	public GameObject loadingImage;
	public GameObject logoImage;
	public AudioClip clickSound;
	private AudioSource audiosource;

	// Use this for initialization
	void Start () {
		loadingImage.gameObject.SetActive (false);
		exitDialogue.gameObject.SetActive (false);
		audiosource = Camera.main.gameObject.transform.GetComponent<AudioSource> ();
		// Keeps the screen from dimming while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep; 
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.Escape)){
			exitDialogue.gameObject.SetActive(true);
			GameObject.FindGameObjectWithTag ("ads_obj").SendMessage ("ShowAdmobInterstitial");
		}
	}

	public void YesButtonOnClick(){
		audiosource.PlayOneShot (clickSound);
		Application.Quit ();
	}

	public void NoButtonOnClick(){
		audiosource.PlayOneShot (clickSound);
		exitDialogue.gameObject.SetActive (false);
	}
	public void playPressed(){
		logoImage.SetActive (false);
		moreAppBtn.SetActive (false);
		playBtn.SetActive (false);
		// Hides the menu and shows the loading image before the level picker scene is loaded.
		loadingImage.gameObject.SetActive (true);


		Application.LoadLevel ("LevelSelectionScene");
		audiosource.PlayOneShot (clickSound);

	}

	public void moreAppsPressed(){
		audiosource.PlayOneShot (clickSound);
	     	 AGameUtils.moreAppsLink ();
         
		
		
	}

	public void RateUsPressed(){
		audiosource.PlayOneShot (clickSound);
		// Builds the store page address from this app's bundle identifier.
		Application.OpenURL ("market://details?id=" + Application.bundleIdentifier);
		

		
	}
}
