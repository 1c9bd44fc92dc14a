using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Knows whether the title screen (scene 0) is up.
/// </summary>
public class StartOptions : MonoBehaviour {

    public bool inMainMenu = true;

    void OnLevelWasLoaded()
    {
        inMainMenu = SceneManager.GetActiveScene().buildIndex == 0;
    }
}
