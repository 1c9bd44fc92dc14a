using System;
using UnityEngine;
using Timers;

/// <summary>
/// Flickers the light every 0.1 seconds.
/// </summary>
[RequireComponent(typeof(Light))]
public class BlueLightFlicker : MonoBehaviour
{
    
    private Light m_PointLight;      // The point light attached to the object.

    // Add the light component. Create 2 timers - One to set a loopable timer - Another to run a timer for 5 seconds before destroying the object (to save processing power)
    private void Start()
    {
        m_PointLight = gameObject.GetComponent<Light>();
        TimersManager.SetLoopableTimer(this, 0.1f, ChangeIntensity);
        // Destroy(this) removes only this component after 5 seconds. The Light stays, keeping
        // whatever intensity it was given last.
        TimersManager.SetTimer(this, 5f, () => Destroy(this));
    }

    //Change the intensity of the script's light component || between 0 - 3
    private void ChangeIntensity()
    {
        // The float overload can return any value from 0 to 3, including both ends.
        m_PointLight.intensity = UnityEngine.Random.Range(0f, 3f);
    }

}
