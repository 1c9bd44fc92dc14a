/*
 * Ends the built player through Application.Quit; the editor ignores this call.
 */
using UnityEngine;

public class QuitApplication : MonoBehaviour {

   public void Quit()
    {
        Application.Quit();
    }
}
