using UnityEngine;

public class Target_Rotate_Y : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Spins the object around its local y axis at 70 degrees per second without stopping.
        transform.Rotate(0, 70*Time.deltaTime, 0); // declares speed, plane
	}
}
