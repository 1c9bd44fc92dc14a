/*
 * Toggles pause with the Cancel button outside the main menu, freezing game time, showing the
 * pause panel through ShowPanels and showing a restart button only while paused.
 */
using UnityEngine;

public class Pause : MonoBehaviour {
    private ShowPanels showPanels;
    private bool isPaused;
    private StartOptions startScript;
    private GameObject restart_button;

    private void Awake() {
        showPanels = GetComponent<ShowPanels>();
        startScript = GetComponent<StartOptions>();
    }


void Start()
    {
        // Find matches only active objects by exact name, so a missing button leaves the field
        // null and the checks below skip it.
        restart_button = GameObject.Find("Restart_Button 1");
        Debug.Log(restart_button);
        if (restart_button != null)
        {
            restart_button.SetActive(false);
        }

    }

    void Update()
    {
        if(Input.GetButtonDown("Cancel") && isPaused == false && startScript.inMainMenu == false)
        {
            DoPause();
            if (restart_button != null)
            {
                restart_button.SetActive(true);
            }
        }
        else if(Input.GetButtonDown("Cancel") && isPaused == true && startScript.inMainMenu == false)
        {
            UnPause();
            Debug.Log(restart_button);
            if (restart_button != null)
            {
                restart_button.SetActive(false);
            }
        }
    }

    public void DoPause() {
        isPaused = true;
        // Zero time scale halts deltaTime-driven updates such as timers and platforms until
        // UnPause restores it to one.
        Time.timeScale = 0;
        showPanels.ShowPausePanel();
     }

    public void UnPause() {
        isPaused = false;
        Time.timeScale = 1;
        showPanels.HidePausePanel();
    }
}
