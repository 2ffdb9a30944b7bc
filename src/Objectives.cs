/*
 * Sets up the player's bus for the chosen level and tracks its lives. Start places the bus at the
 * spawn transform for the saved LevelID and shows that level's objective text. Each collision with
 * an untagged object removes one heart, and Update starts the fail sequence once all hearts are
 * gone. Passengers touched by collision or trigger are destroyed. The coroutines end a level by
 * storing the result under the GameOver key and loading the game over scene, or freeze and release
 * the CityBus rigidbody around the pick and drop camera.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Objectives : MonoBehaviour {

    public GameObject Bus;
    public Text objectiveText;
    public Transform[] BusPosition;
    public GameObject pickDropCamera;
    public GameObject mainCamera;
    public GameObject[] heartLife;
    private int lifeCounter;
    private int levelno;
    
	

    
    // Use this for initialization

    void Start()
    {

        levelno = PlayerPrefs.GetInt("LevelID");
        lifeCounter = 0;

       

        // BusPosition is indexed from zero, so LevelID 1 uses BusPosition[0] for both position and
        // rotation.
        Bus.transform.position = BusPosition[levelno - 1].transform.position;
        Bus.gameObject.transform.eulerAngles = BusPosition[levelno - 1].transform.eulerAngles;




        // Only levels 1 to 15 have a text; any other LevelID leaves the text as it was.
        if (PlayerPrefs.GetInt("LevelID") == 1) { objectiveText.GetComponent<Text>().text = "By following offroad map, Pick 2 passangers and drop in mentioned spot."; }
        if (PlayerPrefs.GetInt("LevelID") == 2 ) { objectiveText.GetComponent<Text>().text = "Follow offroad map, Pick 3 passangers and drop them to their destination."; }
        if (PlayerPrefs.GetInt("LevelID") == 3 ) { objectiveText.GetComponent<Text>().text = "Take 3 passangers and drop them to their allocated location."; }
        if (PlayerPrefs.GetInt("LevelID") == 4 ) { objectiveText.GetComponent<Text>().text = "By following offroad map, Pick 3 passangers and take them on different spots."; }
        if (PlayerPrefs.GetInt("LevelID") == 5 ) { objectiveText.GetComponent<Text>().text = "By following offroad map, Pick 3 passangers from different location and drop at tourist point."; }
        if (PlayerPrefs.GetInt("LevelID") == 6 ) { objectiveText.GetComponent<Text>().text = "By following offroad map, Carry 5 passangers and drop 2 of them at their house."; }
        if (PlayerPrefs.GetInt("LevelID") == 7 ) { objectiveText.GetComponent<Text>().text = "Follow offroad map, Pick 3 passangers and drop 3 of them at hill station."; }
        if (PlayerPrefs.GetInt("LevelID") == 8 ) { objectiveText.GetComponent<Text>().text = "Follow offroad map, Take 4 Business persons and drop them at mentioned spot."; }
        if (PlayerPrefs.GetInt("LevelID") == 9 ) { objectiveText.GetComponent<Text>().text = "Follow offroad map, Pick 6 persons and drop them carefully."; }
        if (PlayerPrefs.GetInt("LevelID") == 10) { objectiveText.GetComponent<Text>().text = "Follow offroad map, Pick 7 passangers and drop at tourist check point."; }
        if (PlayerPrefs.GetInt("LevelID") == 11) { objectiveText.GetComponent<Text>().text = "Follow offroad map, Pick 5 passangers and drop at near about hill station."; }
        if (PlayerPrefs.GetInt("LevelID") == 12) { objectiveText.GetComponent<Text>().text = "Follow offroad map, Pick 6 passangers and drop at bus stations"; }
        if (PlayerPrefs.GetInt("LevelID") == 13) { objectiveText.GetComponent<Text>().text = "Follow offroad map, Pick 6 passangers and drop at tourist point."; }
        if (PlayerPrefs.GetInt("LevelID") == 14) { objectiveText.GetComponent<Text>().text = "Follow offroad map, Pick 8 passangers and drop at bridge station."; }
        if (PlayerPrefs.GetInt("LevelID") == 15) { objectiveText.GetComponent<Text>().text = "Follow offroad map, Pick 5 passangers and drop at hill station."; }

    }

    IEnumerator StopLimo()
    {
        yield return new WaitForSeconds(0.3f);
        // Making the rigidbody kinematic stops physics from moving the bus after a 0.3 second
        // delay.
        GameObject.Find("CityBus").GetComponentInParent<Rigidbody>().isKinematic = true;

    }
    IEnumerator StartLimo()
    {
        yield return new WaitForSeconds(1.5f);

        // After 1.5 seconds physics moves the bus again, and the view goes from the pick and drop
        // camera back to the camera tagged MainCamera.
        GameObject.Find("CityBus").GetComponentInParent<Rigidbody>().isKinematic = false;

        pickDropCamera.SetActive(false);
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().enabled = true;



    }

    void OnCollisionEnter(Collision collider)
    {
        if (collider.gameObject.tag == "passenger")
        {
            // Destroys the passenger that was touched.
            Destroy(collider.gameObject);
        }


        // Each hit with an untagged object hides the next heart. With 3 hearts, the third hit
        // hides heartLife[2] and sets lifeCounter to 3, which Update reads as the end of lives.
        // The length check keeps later hits from indexing past the array.
        if (collider.gameObject.tag == "Untagged" && lifeCounter < heartLife.Length)
        {
            
                heartLife[lifeCounter].gameObject.SetActive(false);
                lifeCounter = lifeCounter + 1;
                Handheld.Vibrate();
        }
        
    }

    void OnTriggerEnter(Collider collider)
    {

        if (collider.gameObject.tag == "passenger")
        {

            Destroy(collider.gameObject);
        }
    }

    IEnumerator LevelComplete()
    {
        yield return new WaitForSeconds(5f);
        // The result reaches the game over scene as a saved string under the GameOver key.
        PlayerPrefs.SetString("GameOver", "LevelComplete");
        Application.LoadLevel("GameOverScene");
    }

    IEnumerator GameFail()
    {

        yield return new WaitForSeconds(1f);
        PlayerPrefs.SetString("GameOver", "GameFail");
        Application.LoadLevel("GameOverScene");


    }

    // Update is called once per frame
    void Update()
    {
        // Equal counts mean every heart has been hidden by OnCollisionEnter.
        if (lifeCounter == heartLife.Length)
        {
            StartCoroutine("GameFail");
        }

    }
}
