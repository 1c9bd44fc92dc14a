/*
 * Shows one of two door prompts while the player is inside this trigger, and once complete() has
 * set objective, pressing Use loads the next scene in build order.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.SceneManagement;


public class Door_Scene_Trigger : MonoBehaviour {

    public GameObject guiPrompt_nextRoom;
    public GameObject guiPrompt_noPassage;
    public bool objective = false;


    void Start () {
        guiPrompt_nextRoom.SetActive(false);
        guiPrompt_noPassage.SetActive(false);
	}

    /// <summary>
    /// Runs every physics step while the player remains inside, so a later complete() call switches
    /// the prompt without the player re-entering.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            if (objective == true)
            {
                guiPrompt_nextRoom.SetActive(true);
                guiPrompt_noPassage.SetActive(false);
                if(guiPrompt_nextRoom.activeInHierarchy == true && Input.GetButtonDown("Use"))
                {
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                }
            }
            else
            {
                guiPrompt_noPassage.SetActive(true);
                guiPrompt_nextRoom.SetActive(false);
            }
        }
    }
    //activated after c=players view leaves entity
    void OnTriggerExit()
    {
        // Hides both prompts whenever any collider leaves, since this overload receives no
        // collider to check.
        guiPrompt_nextRoom.SetActive(false);
        guiPrompt_noPassage.SetActive(false);
    }

    //activated after final objective shot
    public void complete()
    {
        objective = true;
    }
}
