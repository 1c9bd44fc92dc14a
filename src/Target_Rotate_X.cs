using UnityEngine;

/// <summary>
/// Rocks the object around its local x axis at 40 degrees per second.
/// </summary>
public class Target_Rotate_X : MonoBehaviour {
    public float point1;
    public float point2;

    int dir = 1; // direction (-1) means right/up and (1) means left/down

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        transform.Rotate(dir * 40 * Time.deltaTime, 0, 0); // declares speed, plane

        // point1 and point2 are compared with the quaternion's x component, which lies between -1
        // and 1. They are not angles in degrees.
        if(transform.rotation.x < point1)
        {
            dir = 1;
        }
        else if (transform.rotation.x > point2)
        {
            dir = -1;
        }
	}
}
