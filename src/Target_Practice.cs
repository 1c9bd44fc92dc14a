using UnityEngine;

//shootable trigger to randomly respawn targets when shot

public class Target_Practice : MonoBehaviour {

    public TextMesh score;
    public int scoreCount;


    public int currentHealth = 1;


	

    /// <summary>
    /// Each hit that brings health to 0 moves the target and adds one to its own score. This score
    /// is separate from the shooter's button score.
    /// </summary>
    public void Damage (int damageAmount)
    {
        currentHealth -= damageAmount;

        if(currentHealth <= 0)
        {
            //move to a random location
            //left position is fixed (moving object)
            float x = -5.1f;
            // The int overload of Random.Range excludes its maximum, so y is 1, 2 or 3 and z is
            // from -4 to 3.
            float y = Random.Range(1, 4);
            float z = Random.Range(-4, 4);

            transform.position = new Vector3(x, y, z);

            currentHealth = 1; //reset currentHealth to original value
            scoreCount++; // add 1 to the score counter each time helth is reset (the target is hit)
            if(score != null)
            {
                score.text = "Score: " + scoreCount;
            }
        }
    }
    
}
