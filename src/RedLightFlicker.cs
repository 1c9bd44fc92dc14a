using UnityEngine;
using Timers;
[RequireComponent(typeof(Light))]

//Script to flicker a light when adding.
public class RedLightFlicker : MonoBehaviour
{
    private Light m_PointLight; //Influence light

    // Add the light component to the script
    void Start ()
    {
        m_PointLight = gameObject.GetComponent<Light>();
    }

    // Change the intensity of the script's light component between 0 - 3
    public void ChangeIntensity()
    {
	    m_PointLight.intensity = UnityEngine.Random.Range( 0f, 3f ); 
    }

}
