using UnityEngine;

/// <summary>
/// Rocks the object around its local z axis at 30 degrees per second.
/// </summary>
public class Target_Rotate_Z : MonoBehaviour {

    public float point1;
    public float point2;

    int dir = 1; // direction (-1) means right/up and (1) means left/down

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        transform.Rotate(0, 0, dir * 30 * Time.deltaTime); // declares speed, plane

        //if transform is < point 1, change direction
        if (transform.rotation.z < point1)
        {
            dir = 1;
        }
        else if (transform.rotation.z > point2)
        {
            dir = -1;
        }
    }
}
