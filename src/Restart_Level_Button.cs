using UnityEngine;
using UnityEngine.SceneManagement;

public class Restart_Level_Button : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Reloads the active scene by name, so every object in it starts again from its saved state.
    /// </summary>
    public void OnClick()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Debug.Log("RestartPLs");
    }
}
