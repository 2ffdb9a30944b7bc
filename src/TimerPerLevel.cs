/*
 * Counts down a per-level time limit chosen from the saved LevelID and shows it as minutes and
 * seconds. When time runs out, it ends the level with a time's up result.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerPerLevel : MonoBehaviour {

    private float TimerForMinutes;
    private float TimerForSeconds;
    public float time;
    public Text TimerMinutesText;
    public static float time_remaining;
    private int LevelID;

     // Use this for initialization
     void Start () {
        LevelID = PlayerPrefs.GetInt("LevelID");
        time_remaining = 0;

        // Levels outside 1 to 15 keep the time set in the inspector.
        if (LevelID == 1) { time = 180; }
        if (LevelID == 2) { time = 200; }
        if (LevelID == 3) { time = 180; }
        if (LevelID == 4) { time = 150; }
        if (LevelID == 5) { time = 250; }
        if (LevelID == 6) { time = 300; }
        if (LevelID == 7) { time = 320; }
        if (LevelID == 8) { time = 350; }
        if (LevelID == 9) { time = 400; }
        if (LevelID == 10) { time = 450; }
        if (LevelID == 11) { time = 480; }
        if (LevelID == 12) { time = 500; }
        if (LevelID == 13) { time = 520; }
        if (LevelID == 14) { time = 550; }
        if (LevelID == 15) { time = 600; }


    }
	
	// Update is called once per frame
	void Update () {
        if (time > 0.4f)
        {
            time -= Time.deltaTime;
            // For example, 125.7 seconds left gives 2 minutes and 5 seconds, shown as 02:05.
            TimerForMinutes = Mathf.Floor(time / 60);
            TimerForSeconds = Mathf.Floor(time % 60);
            TimerMinutesText.text = TimerForMinutes.ToString("00") + ":" + TimerForSeconds.ToString("00");


                
        }
           
          else if (time < 0.5) { this.GameOver(); }
    }


    public void GameOver()
    {
        PlayerPrefs.SetString("GameOver", "Time'sUp");
        Application.LoadLevel("GameOverScene");
        
    }
}
