/*
 * Drives the level picker. Level buttons are named by number, and each has a lock overlay as child
 * 0. Buttons are unlocked up to the saved UnlockedLevel, and the highest unlocked one is
 * preselected. Pressing an unlocked button stores it as LevelID, highlights only that button and
 * loads the gameplay scene. Pressing a locked one shows a lock notice, which the OK button hides.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class LevelSelectionScene : MonoBehaviour {


	public GameObject loadImage;
	public GameObject lockImage;
	public GameObject okBtn;

	public AudioClip clickSound;
	private AudioSource audioSource;




	void Start () {
		lockImage.SetActive(false);
	audioSource = Camera.main.gameObject.transform.GetComponent<AudioSource> ();
	SetDefaultLevel ();
	
	GameObject.FindGameObjectWithTag ("ads_obj").SendMessage ("start_ad");
	}


	void SetDefaultLevel(){
		loadImage.SetActive (false);
		// A missing key reads as 0, so a first run starts with level 1 unlocked.
		if (PlayerPrefs.GetInt ("UnlockedLevel") == 0) {
			PlayerPrefs.SetInt ("UnlockedLevel",1);

		}
		for(int i = 1;i<=PlayerPrefs.GetInt("UnlockedLevel");i++){

			GameObject.Find (i.ToString()).transform.GetChild(0).gameObject.SetActive(false);
		
		}

			
		PlayerPrefs.SetInt ("LevelID", PlayerPrefs.GetInt ("UnlockedLevel"));
		// Sprites named _2 mark the selected level and _1 the others; with UnlockedLevel 4 this
		// loads 2D/LevelSelection/4_2 for button 4.
		GameObject.Find (PlayerPrefs.GetInt ("UnlockedLevel").ToString()).GetComponent<Image>().sprite =  Resources.Load<Sprite>("2D/LevelSelection/"+PlayerPrefs.GetInt ("UnlockedLevel").ToString()+"_2");


	}

	public void SelectLevel(Button button){
		audioSource.PlayOneShot (clickSound);
		if(GameObject.Find (button.name).transform.GetChild(0).gameObject.activeSelf==false){
			PlayerPrefs.SetInt ("LevelID",int.Parse(button.name));
		GameObject.Find (button.name).GetComponent<Image>().sprite =  Resources.Load<Sprite>("2D/LevelSelection/"+button.name+"_2");
		
		// Resets every other button in the fixed range 1 to 15 to its _1 sprite.
		for(int i =1 ;i<=15;i++){
			if(i==int.Parse(button.name)) continue;
				GameObject.Find (i.ToString()).GetComponent<Image>().sprite =  Resources.Load<Sprite>("2D/LevelSelection/"+i.ToString()+"_1");
			}
			if(PlayerPrefs.GetInt("LevelID")<=PlayerPrefs.GetInt("UnlockedLevel")){
				OnSelect();
			}
		}else{
		lockImage.SetActive(true);


		}
		

	}


	public void OnBack(){
		audioSource.PlayOneShot (clickSound);
		Application.LoadLevel("MainMenuScene");
		GameObject.FindGameObjectWithTag ("ads_obj").SendMessage ("ShowAdmobInterstitial");
		
	}
	public void okBtnOnClick(){
		audioSource.PlayOneShot (clickSound);
		lockImage.SetActive (false);
	
	}

	public void OnSelect(){
audioSource.PlayOneShot (clickSound);
		loadImage.SetActive (true);
		Application.LoadLevel ("GamePlay");
	}
}
