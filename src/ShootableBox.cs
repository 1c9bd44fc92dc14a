/*
 * Each Damage call lowers health; at zero or below the box is deactivated, not destroyed.
 */
using UnityEngine;


public class ShootableBox : MonoBehaviour
{
    public int currentHealth = 3;

    public void Damage (int damageAmount)
    {
        currentHealth -= damageAmount;

        if(currentHealth <= 0)
        {
            gameObject.SetActive(false); 
        }
    }
}
