using UnityEngine;

public class lower_Fences : MonoBehaviour {

    private Vector3 pos;


    void Start () {
        pos = transform.position; //starting positon
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //lower the fences by -1
    public void lower()
    {
        // Each call moves the fence down by one frame's deltaTime. Calling it every frame sinks it
        // one unit per second with no lower limit.
        pos.y -= 1 * Time.deltaTime;
        transform.position = pos;
    }
}
