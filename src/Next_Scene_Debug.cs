/*
 * Debug shortcut that polls five input buttons every frame and loads a fixed named scene for each
 * one pressed this frame.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;

public class Next_Scene_Debug : MonoBehaviour {


    /// <summary>
    /// Overwritten each frame by GetButtonDown, so each flag is true only during the frame its
    /// button went down.
    /// </summary>
    public bool scene0;
    public bool scene1;
    public bool scene2;
    public bool scene3;
    public bool scene4;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Buttons are checked from Scene0 to Scene4, and each pressed one issues its own LoadScene
        // call.
        scene0 = CrossPlatformInputManager.GetButtonDown("Scene0");
        if (scene0)
        {
            //load scene 0
            SceneManager.LoadScene("__TitleScreen");
        }
        scene1 = CrossPlatformInputManager.GetButtonDown("Scene1");
        if (scene1)
        {
            //load scene 1
            SceneManager.LoadScene("_IntroLevel");
        }
        scene2 = CrossPlatformInputManager.GetButtonDown("Scene2");
        if (scene2)
        {
            //load scene 2
            SceneManager.LoadScene("level1");
        }

        scene3 = CrossPlatformInputManager.GetButtonDown("Scene3");
        if (scene3)
        {
            //load scene 3
            SceneManager.LoadScene("level2");
        }

        scene4 = CrossPlatformInputManager.GetButtonDown("Scene4");
        if (scene4)
        {
            //load scene 4
            SceneManager.LoadScene("level3");
        }

    }
}
