using UnityEngine;

/// <summary>
/// Draws the shot ray for debugging. It is visible only in the editor's Scene view.
/// </summary>
public class RayViewerComplete : MonoBehaviour {

    Camera fpsCam;

    /// <summary>
    /// Keep this equal to weaponRange on RaycastShootComplete so the drawn ray matches the real
    /// one.
    /// </summary>
    public float weaponRange = 50f;

	// Use this for initialization
	void Start () {
        fpsCam = GetComponentInParent<Camera>();
    }
	
	// Update is called once per frame
	void Update () {
        Vector3 rayOrigin = fpsCam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0f));
        Debug.DrawRay(rayOrigin, fpsCam.transform.forward * weaponRange, Color.green);
	}
}
