using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/*Script to control the Timer + restart when timer reaches 0*/


public class GUI_Timer : MonoBehaviour {

    public Text Timer;
    public float timeLeft = 10f;
    public float restartTime = 3f;
    private string currentScene;

    public RaycastShootComplete timeUp; //to inform RayCastShootComplete when time has expired

    // Use this for initialization
    void Start () {
        currentScene = SceneManager.GetActiveScene().name;
    }
	
	// Update is called once per frame
	void Update () {

        //start timer
        //subtract the elapsed frame time from the timeLeft float
        //below 6 seconds, turn the timer yellow
        if(timeLeft < 6)
        {
            Timer.color = Color.yellow;
        }
        if (timeLeft > 0)
        {
            timeLeft -= 1 * Time.deltaTime;
        }
        else //when timer runs out...
        {
            //inform RayShootComplete script that time has run out
            timeUp.time_up();
            start_respawnTimer();
           
            // Clamps the value so the display shows 0.00 rather than a small negative number.
            timeLeft = 0;
            Timer.color = Color.red;
        }
        Timer.text = "Time Left: " + timeLeft.ToString("F2");

    }

    //delayed respawn (restarts current scene)
    void start_respawnTimer()
    {
        // This only runs once timeLeft has reached zero. With the default of 3, the scene reloads
        // about three seconds after time is up.
        restartTime -= 1 * Time.deltaTime;

        if(restartTime < 0)
        {
            SceneManager.LoadScene(currentScene);
        }
    }
}
