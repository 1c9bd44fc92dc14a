using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// A button that turns from red to green when shot. A currentHealth of 0 means it is on, and it
/// stays on.
/// </summary>
public class Target_ToggleColour : MonoBehaviour
{
    //read/edit text in named GUI
    public Text score;
    public int currentHealth = 1;

    private void Start()
    {
        //set cetain colour of button at Startup (red = off)
        GetComponent<Renderer>().material.color = new Color(255, 0, 0);
    }

    /// <summary>
    /// scoreCount comes from RaycastShootComplete and already includes this hit.
    /// </summary>
    public void Damage(int damageAmount, int scoreCount)
    {
        //if currentHealth is not 0 (button is inactive)
        if (currentHealth != 0)
        {
            currentHealth -= damageAmount;
        }

        //on... (Activating it) set currentHealth to zero (as to keep it on)
        if (currentHealth == 0)
        {
            //set colour to green + edit text to represent +1 to score
            GetComponent<Renderer>().material.color = new Color(0, 255, 0);

            if (score != null)
            {
                // The totals 6 and 8 must match req_score in RaycastShootComplete. Other scenes
                // get no text update.
                if (SceneManager.GetActiveScene().name == "level1" || SceneManager.GetActiveScene().name == "level2")
                {
                    score.text = "Turn all buttons ON: " + scoreCount + "/6";
                }
                if (SceneManager.GetActiveScene().name == "level3" || SceneManager.GetActiveScene().name == "level4")
                {
                    score.text = "Turn all buttons ON: " + scoreCount + "/8";
                }
            }
        }
    }
}
