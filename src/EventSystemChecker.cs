/*
 * After each scene load, adds an EventSystem with a force-active standalone input module when none
 * exists, so UI receives input.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EventSystemChecker : MonoBehaviour {

    void OnLevelWasLoaded()
    {
        if (!FindObjectOfType<EventSystem>())
        {
            GameObject g = new GameObject("EventSystem");
            g.AddComponent<EventSystem>();
            var module = g.AddComponent<StandaloneInputModule>();
            module.forceModuleActive = true;
        }
    }
}
