using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Fires a ray from the centre of the view. It counts button hits toward the level's required score
/// and completes the door objective when that score is reached.
/// </summary>
public class RaycastShootComplete : MonoBehaviour {

    public int gunDamage = 1;
    /// <summary>
    /// fireRate 0.25 allows at most one shot every quarter second. GetButtonDown also needs a
    /// separate click for each shot.
    /// </summary>
    public float fireRate = .25f;
    public float weaponRange = 50f;
    public float hitForce = 100f;
    public Transform gunEnd;

    private WaitForSeconds shotDuration = new WaitForSeconds(.07f);
    private Camera fpsCam;
    private AudioSource gunAudio;
    private LineRenderer laserLine;
    private float nextFire;

    //score + level requirements
    public int score;
    private int req_score;
    private bool buzzerBeater = true; //used for win/lose condition

    //gui images
    public GameObject guiPrompt;


    public GameObject guiTimer;

    //lower fences if
    public lower_Fences fences;

    //objective script to unlock door
    public Door_Scene_Trigger objective;

    // Use this for initialization
    void Start () {

        
        if (guiTimer != null)
        {
            guiTimer.SetActive(true);
            
        }
        
        if (guiPrompt != null)
        {
            guiPrompt.SetActive(false);
        }
        

        // The intro level has no button goal, so its door is unlocked from the start.
        if (SceneManager.GetActiveScene().name == "_IntroLevel")
        {
            objective.complete();
        }
        //different requirement depending on level
        if (SceneManager.GetActiveScene().name == "level1" || SceneManager.GetActiveScene().name == "level2")
        {
            // Must match the "/6" and "/8" totals written by Target_ToggleColour.
            req_score = 6; 
        }
        // In scenes not named here req_score stays 0. Since score also starts at 0, the fences
        // below lower from the first frame there.
        if (SceneManager.GetActiveScene().name == "level3" || SceneManager.GetActiveScene().name == "level4")
        {
            req_score = 8; 
        }

        //game objects needed to draw line + play audio
	    laserLine = GetComponent <LineRenderer>();
        gunAudio = GetComponent <AudioSource>();
        fpsCam = GetComponentInParent<Camera>();
    }
	
	// Update is called once per frame
	void Update () {

        //lower the fences when score == req_score
        if (score == req_score && fences != null)
        {
            fences.lower(); //drop the fences
        }

        //if mouse left is down + fire rate has elapsed, run the coroutine
        if (Input.GetButtonDown ("Fire1") && Time.time > nextFire) {

            //set next time as current time + the fire rate
            nextFire = Time.time + fireRate;
            StartCoroutine(ShotEffect());

            // Viewport (0.5, 0.5) is the centre of the screen, so the ray leaves from where the
            // player is looking.
            Vector3 rayOrigin = fpsCam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0f));

            laserLine.SetPosition(0, gunEnd.position);

            RaycastHit hit;
            if(Physics.Raycast(rayOrigin, fpsCam.transform.forward, out hit, weaponRange)){
                laserLine.SetPosition(1, hit.point);

                Target_Practice target = null; //object to modify/access Target_Practice functions and vars
                if (hit.collider.GetComponent<Target_Practice>() != null)
                {
                    target = hit.collider.GetComponent<Target_Practice>();
                }

                Target_ToggleColour button = null; //--same as above with Target_ToggleColour
                if (hit.collider.GetComponent<Target_ToggleColour>() != null)
                {
                    button = hit.collider.GetComponent<Target_ToggleColour>();
                    //add 1 to score each time un-activated button is shot
                    if (button.currentHealth != 0)
                    {
                        // The score is raised before button.Damage runs, so the count shown by the
                        // button already includes this hit.
                        score++;
                    }
                    //if score == required score - play GUI, stop timer
                    if (score == req_score)
                    {
                        guiPrompt.SetActive(true);
                        //if timer object exists && buzzerbeater is active
                        if (GameObject.Find("Timer") && buzzerBeater == true)
                        {
                            guiTimer.SetActive(false);
                            objective.complete(); //finish level
                        }
                        //else scenes != 4 (4 is the last level)
                        else if (SceneManager.GetActiveScene().name != "level4")
                        {
                            objective.complete(); //finish level
                        }       
                    }   
                }

                if (target != null)
                {
                    target.Damage(gunDamage);
                }

                if (hit.collider.GetComponent<ShootableBox>() != null)
                {
                    hit.collider.GetComponent<ShootableBox>().Damage(gunDamage);
                }

                if (button != null)
                {
                    button.Damage(gunDamage, score);
                }
                

                if(hit.rigidbody != null)
                {
                    // Pushes the hit object away from the surface it was struck on.
                    hit.rigidbody.AddForce(-hit.normal * hitForce);
                }
            } else
            {
                // On a miss the beam is drawn to full range along the view direction.
                laserLine.SetPosition(1, rayOrigin + (fpsCam.transform.forward * weaponRange));
            }
        }

    }

    IEnumerator ShotEffect()
    {
        gunAudio.Play(); //play the loud sound
        laserLine.enabled = true; //draw the beam
        yield return shotDuration; //wait for specified seconda
        laserLine.enabled = false; //undraw / stop drawing beam
    }

    //activated in GUI_Timer script that handles the timer itself
    public void time_up()
    {
        buzzerBeater = false; 
    }
    
}
