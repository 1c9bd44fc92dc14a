/*
 * Ping-pongs the platform along z, parenting the player to it so the player rides along.
 */
using UnityEngine;

public class MovingPlatform_Z : MonoBehaviour {

	public float speed;
	public float pos1;
	public float pos2;
	int direction = 1;
	

	void Update () {

		transform.Translate(Vector3.forward * speed * direction * Time.deltaTime);
		// A z above pos1 sends it backward and a z below pos2 forward, so pos1 is the upper bound.
		if (transform.position.z > pos1)
			direction = -1;
		if (transform.position.z < pos2)
			direction = 1;
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player")
			other.transform.parent = transform;
	 }
	 void OnTriggerExit(Collider other) {
		 if (other.tag == "Player")
			 other.transform.parent = null;
	  }

}
