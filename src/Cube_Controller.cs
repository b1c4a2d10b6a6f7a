/*
 * Drives the player ball: it reacts to hurdles, boosters and score triggers, eases the camera
 * between a normal and a boosted view, and turns score into saved gems. Start loads the gem count
 * from PlayerPrefs, shows it in four Text fields and finds the camera, UIController, GameManager
 * and an AudioSource in the scene. FixedUpdate moves the camera toward the view chosen by check,
 * and every ten score triggers adds a gem. A booster hit raises GameManager.speed to 65 and sets
 * the static Boosted flag; a hurdle hit while boosted is smashed for a point, and any other hurdle
 * runs the crash sequence that ends in UI.GameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
public class Cube_Controller : MonoBehaviour
{
    public UIController UI;
    public GameManager gameManager;
    public Camera cam;
    public float Speed;
    public float minFOV = 67f;
    public float maxFOV = 87f;
    public float changeIncrement = 0.1f;
    private float startpoint = 1.9f;
    private float endpoint = 2.08f;
    private float YstartPos = 1.9f;
   /// <summary>
   /// Static, so it is shared by every instance and can be read from other classes; while true,
   /// hurdles are smashed instead of ending the run. It is set by a booster hit and cleared by
   /// StopSpeed or StopBoostSpeed.
   /// </summary>
   public static bool Boosted=false;
    public GameObject BoostParticle;
    public GameObject HitParticle;
    public GameObject Flayer;

    public GameObject GameOverParticle;
    public Material[] footballDefault;
    public GameObject Trail;
    public GameObject FadeImage;
    public AudioSource audioSource;
    public AudioClip BoostClip;
    public AudioClip BurstClip;
    public AudioClip SmashClip;
    public GameObject anim;
    public Animator animator;
    public GameObject SmashPosition;
    /// <summary>
    /// Number of Score triggers needed for one gem; FixedUpdate compares CountScore against it.
    /// </summary>
    int AmazingValue = 10;
    public GameObject Amazing;
    public GameObject Great;
    public GameObject Awesome;
    public GameObject Super;
    public GameObject Brilliant;
    public GameObject bamboozled;
    public GameObject groovy;
    public GameObject yourock;
    public GameObject wowzers;
    public GameObject Stunning;
    public GameObject lit;
    public GameObject Spunky;

    public GameObject Plus1Text;
    public GameObject ScoreText;
    public GameObject PlusInstantiatePoint;
    public Text Gems;
    public Text Gems2,Gems3 ,Gems4;
    int GemsQuantity;
    /// <summary>
    /// Static copy of the gem total, written together with x whenever a gem is earned and saved
    /// under the PlayerPrefs key of the same name.
    /// </summary>
    public static int GemsStore;
    public GameObject gemImageAnim;
    public int CountScore;
    long vibrateSec = 50;
    int ParticleRandom;
    public float wait;
    /// <summary>
    /// Gate for the Booster collision: cleared when a boost starts so further boosters are ignored,
    /// and set again only by StopSpeed or StopBoostSpeed.
    /// </summary>
    public bool BoostAgain = true;
public Rigidbody rb;
   
    public bool check;
       private Renderer rend;
    public int BounceValue;
    public float BounceBack;
    public bool BounceCheck;
    public GameObject e;
    public bool ScoreCollidersEnable = false;
    /// <summary>
    /// Current gem total, loaded from PlayerPrefs in Start; a missing key gives 0.
    /// </summary>
    public int x;
    void Start()
    {
        
        x = PlayerPrefs.GetInt("GemsStore");
        rend = GetComponent<Renderer>();
      
        Gems.text = x.ToString();
        Gems2.text = x.ToString();
        Gems3.text = x.ToString();
        Gems4.text = x.ToString();
        rb = GetComponent<Rigidbody>();
        // These lookups overwrite whatever was assigned in the Inspector for cam, UI, gameManager
        // and audioSource.
        cam = FindObjectOfType<Camera>();
        wait = 5f;
        animator = GetComponent<Animator>();
        UI = FindObjectOfType<UIController>();
        gameManager = FindObjectOfType<GameManager>();
        audioSource = FindObjectOfType<AudioSource>();
    }

    void FixedUpdate()
    {
        if (gameManager.OnLevelComplete)
        {
            gameManager.speed = 0;
            Trail.SetActive(false);
        }
        // Boosted view: while check is true, the field of view widens by changeIncrement each
        // step; with the defaults, 67 to 87 by 0.1 takes 200 steps. The height rises 0.01 per step
        // from startpoint while it is at or below endpoint, so about 18 steps carry it from 1.9 to
        // 2.08.
        if (cam.fieldOfView < maxFOV && check == true)
        {
            cam.fieldOfView += changeIncrement;
            if (startpoint <= endpoint)
            {
                startpoint = startpoint + 0.01f;
                cam.gameObject.transform.position = new Vector3(cam.gameObject.transform.position.x, startpoint, cam.gameObject.transform.position.z);

            }
        }
        // Normal view: the field of view narrows back toward minFOV, and the camera is lowered by
        // counting endpoint down 0.01 per step until it drops below YstartPos (1.9); this branch
        // also sets the camera's z to 0.
        if (cam.fieldOfView > minFOV && check == false)
        {
            cam.fieldOfView -= changeIncrement;
            if (YstartPos <= endpoint)
            {

                endpoint = endpoint - 0.01f;
                cam.gameObject.transform.position = new Vector3(cam.gameObject.transform.position.x, endpoint, 0.0f);
            }


        }
        // Every AmazingValue (10) score triggers earn one gem. The counter restarts, a word index
        // from 0 to 11 is drawn (integer Random.Range excludes the upper bound), and the new total
        // is saved and shown in all four Text fields. The index must be set before the coroutine
        // starts, because AmazingText reads it at once.
        if (CountScore >= AmazingValue)
        {
            CountScore = 0;
            ParticleRandom = Random.Range(0, 12);
            x = x + 1;
            GemsStore = x;
            PlayerPrefs.SetInt("GemsStore", GemsStore);
            Gems.text = string.Empty + x;
            Gems2.text = string.Empty + x;
            Gems3.text = string.Empty + x;
            Gems4.text = string.Empty + x;
            StartCoroutine(AmazingText());
        }
    }
     

    void OnCollisionEnter(Collision other)
    {
        
        if (other.gameObject.tag == "Hurdle")
        {
            if (Boosted==true)
            {
                // Smash: plays the sound, shows the +1 text and spawns a copy of it, spawns hit
                // particles, destroys the hurdle, vibrates and adds a point.
                audioSource.PlayOneShot(SmashClip);
            ScoreCollidersEnable = true;
            Plus1Text.SetActive(true);
            Instantiate(Plus1Text, PlusInstantiatePoint.transform.position, Quaternion.identity);
            Instantiate(HitParticle, transform.position, Quaternion.identity);
            Destroy(other.gameObject);
            Vibration.Vibrate(vibrateSec);
            gameManager.scoreValue++; }
            else
            {
                 audioSource.PlayOneShot(BurstClip);
                if (other.gameObject.GetComponent<Animator>() != null)
                {
                    // Stops the hurdle's own animation so it freezes where it was hit.
                    other.gameObject.GetComponent<Animator>().enabled = false;
                }
              
                BounceCheck=true;
                ScoreCollidersEnable = false;
                 Instantiate(GameOverParticle, SmashPosition.transform.position, Quaternion.identity);
                
                 // BounceCheck is set just above, so the ball always gets BounceBack added along
                 // world +X and a one-degree turn about its local X axis.
                 if(BounceCheck)
                {
                    rb.velocity = rb.velocity + BounceBack * Vector3.right;
               
                   transform.Rotate(Vector3.right);
                }
                // The crash hands the camera to SmoothFollow, saves the score and stops movement.
                // The coroutines then run on a timeline: the shake animation is disabled after 0.2
                // s, the screen fades at 0.6 s, and UI.GameOver is called at 1 s.
                cam.GetComponent<SmoothFollow>().enabled = true;
                gameManager.SavedScore(); gameManager.speed = 0;
            UI.isSpeedIncreased = false;
                animator.enabled = false;
                Trail.SetActive(false);
                Handheld.Vibrate();
                anim.GetComponent<Animation>().enabled = true;
                    anim.GetComponent<Animation>().CrossFade ("myshake");

                StartCoroutine(timeforShake(0.2f));
                StartCoroutine(Fading());
                UIController.isRestart = false;
                StartCoroutine(GameOver());

            }
            
        }
        if (other.gameObject.tag == "Booster" && BoostAgain == true)
        {
            BoostAgain = false;
            audioSource.clip = BoostClip;
            audioSource.Play();
            Boosted=true;
            Handheld.Vibrate();
            // footballDefault[1] is the boosted look; StopSpeed and StopBoostSpeed put back
            // element 0, so the array needs at least two materials.
            rend.material = footballDefault[1];
            Trail.SetActive(false);
            BoostParticle.SetActive(true);
            if (UIController.isRestart == true)
            {
                Trail.SetActive(false);
            }
            check = true;
            // Each boost lifts the camera from its start height again and lowers it back after.
            startpoint = YstartPos; endpoint = 2.08f;
            Flayer.SetActive(true);
            // The current speed is kept in Speed before being replaced by 65, so StopSpeed can
            // restore it later.
            Speed = gameManager.speed; gameManager.speed = 65f;
            anim.GetComponent<Animation>().enabled = true;
            anim.GetComponent<Animation>().CrossFade ("boostAnimation");
            // The shake animation stays enabled for six seconds here, against 0.2 s after a crash.
            StartCoroutine(timeforShake(6f));
            // The timed end only starts when the GameManager challenge flag is set; otherwise
            // nothing in this class ends the boost, and StopBoostSpeed is public for that purpose.
            if (gameManager.ChallengeforStopSpeed == true)
            {
               
                StartCoroutine("StopSpeed");
            }

        }
    }
  
    public void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "Score")
        {

            // Each Score trigger counts twice: once toward the game score and once toward the gem
            // threshold checked in FixedUpdate.
            gameManager.scoreValue++;
            CountScore++;


        }
    }

    public void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.tag == "Score")
        {
            // Invoke finds the method by name, so renaming hideText would silently stop the +1
            // text from hiding one second after leaving the trigger.
            Invoke("hideText", 1);
        }
    }
    public void hideText()
    {
        Plus1Text.SetActive(false);
    }
    public void SetAnimatorTrue()
    {
        animator.SetTrigger("Check");
    }
    /// <summary>
    /// Timed boost end: after five seconds it restores the normal material, hides the boost
    /// effects, turns the trail back on, reopens the booster gate and sets GameManager.speed back
    /// to the value saved when the boost began.
    /// </summary>
    public IEnumerator StopSpeed()
    {
        yield return new WaitForSeconds(5);
        check = false;
        BoostAgain = true;
        Boosted=false;
        
        rend.material = footballDefault[0];
         Flayer.SetActive(false);
          BoostParticle.SetActive(false);
        Trail.SetActive(true);
        gameManager.speed = Speed;

        StopCoroutine(StopSpeed());
    }
    /// <summary>
    /// Immediate boost end that also halts the ball: it resets the flags and material as StopSpeed
    /// does, but sets the speed to 0, keeps the trail off and clears the audio clip.
    /// </summary>
    public IEnumerator StopBoostSpeed()
    {
         audioSource.clip = null;
        check = false;
        BoostAgain = true;
        Boosted=false;
        
        rend.material = footballDefault[0];
         Flayer.SetActive(false);
         BoostParticle.SetActive (false);
         Trail.SetActive(false);
        gameManager.speed = 0f;
        yield return null;

        StopCoroutine(StopBoostSpeed());
    }
    public IEnumerator GameOver()
    {
        yield return new WaitForSeconds(1);
       
     
      
        ScoreText.SetActive(false);
        UI.GameOver();


       
    }
    /// <summary>
    /// Disables the shared shake Animation after sec seconds; the crash and boost paths pass
    /// different durations.
    /// </summary>
    IEnumerator timeforShake(float sec)
    {
        yield return new WaitForSeconds(sec);
         anim.GetComponent<Animation>().enabled = false;
    }
    public IEnumerator Fading()
    {
        yield return new WaitForSeconds(0.6f);
        Debug.Log("game over fade in");
        ScreenFaderSB.SF_Instance.FadeIn();
    }

    /// <summary>
    /// Shows the one word object that matches ParticleRandom and plays Gemanim on the gem image.
    /// All twelve words are hidden at 0.5 s and GemAnimFalse runs at 0.7 s, so the text goes away
    /// before the gem animation is reset.
    /// </summary>
    IEnumerator AmazingText()
    {
        if (ParticleRandom == 0)
        {
            Amazing.SetActive(true);
            gemImageAnim.GetComponent<Animation>().enabled=true;
            gemImageAnim.GetComponent<Animation>().CrossFade ("Gemanim");
        }
        else if (ParticleRandom == 1)
        {
            Great.SetActive(true);
             gemImageAnim.GetComponent<Animation>().enabled=true;
            gemImageAnim.GetComponent<Animation>().CrossFade ("Gemanim");
        }
        else if (ParticleRandom == 2)
        {
            Brilliant.SetActive(true);
             gemImageAnim.GetComponent<Animation>().enabled=true;
            gemImageAnim.GetComponent<Animation>().CrossFade ("Gemanim");
        }
        else if (ParticleRandom == 3)
        {
            Super.SetActive(true);
             gemImageAnim.GetComponent<Animation>().enabled=true;
            gemImageAnim.GetComponent<Animation>().CrossFade ("Gemanim");
        }
        else if (ParticleRandom == 4)
        {
           Awesome.SetActive(true);
            gemImageAnim.GetComponent<Animation>().enabled=true;
            gemImageAnim.GetComponent<Animation>().CrossFade ("Gemanim");
        }
        else if (ParticleRandom == 5)
        {
           bamboozled.SetActive(true);
           gemImageAnim.GetComponent<Animation>().enabled=true;
           gemImageAnim.GetComponent<Animation>().CrossFade ("Gemanim");
        }
        else if (ParticleRandom == 6)
        {
           groovy.SetActive(true);
           gemImageAnim.GetComponent<Animation>().enabled=true;
           gemImageAnim.GetComponent<Animation>().CrossFade ("Gemanim");
        }
          else if (ParticleRandom == 7)
        {
          yourock.SetActive(true);
          gemImageAnim.GetComponent<Animation>().enabled=true;
          gemImageAnim.GetComponent<Animation>().CrossFade ("Gemanim");
        }
         else if (ParticleRandom == 8)
        {
           wowzers.SetActive(true);
           gemImageAnim.GetComponent<Animation>().enabled=true;
           gemImageAnim.GetComponent<Animation>().CrossFade ("Gemanim");
        }
        else if (ParticleRandom == 9)
        {
          Stunning.SetActive(true);
          gemImageAnim.GetComponent<Animation>().enabled=true;
          gemImageAnim.GetComponent<Animation>().CrossFade ("Gemanim");
        }
         else if (ParticleRandom == 10)
        {
           lit.SetActive(true);
           gemImageAnim.GetComponent<Animation>().enabled=true;
           gemImageAnim.GetComponent<Animation>().CrossFade ("Gemanim");
        }
        else if (ParticleRandom == 11)
        {
          Spunky.SetActive(true);
          gemImageAnim.GetComponent<Animation>().enabled=true;
          gemImageAnim.GetComponent<Animation>().CrossFade ("Gemanim");
        }
        Invoke("GemAnimFalse",0.7f);
            
        yield return new WaitForSeconds(0.5f);
        // Every word is hidden, not only the one shown, so no record of the chosen one is needed;
        // the null checks skip unassigned slots.
        if (Amazing != null)
        {
            Amazing.SetActive(false);
        }
        if (Great != null)
        {
            Great.SetActive(false);
        }
        if (Brilliant != null)
        {
            Brilliant.SetActive(false);
        }
        if (Super != null)
        {
            Super.SetActive(false);
        }
       
        if (Awesome != null)
        {
            Awesome.SetActive(false);
        }
        if (bamboozled != null)
        {
            bamboozled.SetActive(false);
        }
        if (groovy != null)
        {
            groovy.SetActive(false);
        }
        if (yourock != null)
        {
            yourock.SetActive(false);
        }
        if (wowzers != null)
        {
            wowzers.SetActive(false);
        }
        if (Stunning != null)
        {
            Stunning.SetActive(false);
        }
        if (lit != null)
        {
            lit.SetActive(false);
        }
        if (Spunky != null)
        {
            Spunky.SetActive(false);
        }
         
    }
      /// <summary>
      /// Called by name through Invoke from AmazingText; it crossfades the gem image back to its
      /// resting clip.
      /// </summary>
      public void GemAnimFalse()
    {
         if (gemImageAnim != null)
        {
           
            Debug.Log("animation false");
           gemImageAnim.GetComponent<Animation>().CrossFade("GemanimDefault");
        }

         
    }



}
