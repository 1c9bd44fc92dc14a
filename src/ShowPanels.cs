using UnityEngine;

/// <summary>
/// Shows and hides the menu's panels.
/// </summary>
public class ShowPanels : MonoBehaviour {

    public GameObject pausePanel;

    public void ShowPausePanel()
    {
        pausePanel.SetActive(true);
    }

    public void HidePausePanel()
    {
        pausePanel.SetActive(false);
    }
}
