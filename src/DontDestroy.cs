/*
 * Marks this object to survive scene loads instead of being destroyed.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }  
}
