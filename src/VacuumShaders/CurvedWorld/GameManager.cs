/*
 * Runs an endless-runner scene built from road chunks, with a score and gem economy, ten
 * challenges based on score or survival time, and shop purchases of team, road and ball textures.
 * Awake lays down five chunks and records the rearmost one, and DestroyChunk recycles road by
 * spawning the next prefab one chunk behind it. Start restores saved selections and ownership from
 * PlayerPrefs and applies the textures to shared materials. FixedUpdate ramps speed, checks the
 * active challenge's goal and pays gems when it is met. The gem total is held in cube.x and the
 * GemsStore key, and every purchase or reward rewrites both and the four gem labels. Challenge
 * must run before OnChallengePlay so that FixedUpdate has a goal in IdForChallenge to check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace VacuumShaders.CurvedWorld
{
    /// <summary>
    /// Scene controller for the run and the shop; Awake makes it reachable through the static get
    /// field.
    /// </summary>
    [AddComponentMenu("VacuumShaders/Curved World/Example Scenes Scripts/Game Manager")]
    public class GameManager : MonoBehaviour
    {

        /// <summary>
        /// Forward speed. It stays 0 until OnChallengePlay sets 45, rises by 4 every lastime
        /// seconds in FixedUpdate, and drops back to 0 whenever a challenge completes.
        /// </summary>
        public float speed = 5f;
        public string country = string.Empty;
        public Text score;
        public Text HighScoreText;
        /// <summary>
        /// Current run score. It is shown in the score label every physics step and compared
        /// against challenge goals and the saved high score.
        /// </summary>
        public int scoreValue;

        /// <summary>
        /// Road prefabs picked in rotation by InstantiateChunk, which indexes 0 through 10, so the
        /// array needs at least eleven entries.
        /// </summary>
        public GameObject[] chunks;
        /// <summary>
        /// Length of one chunk along x. It is static so that DestroyChunk can place each new chunk
        /// exactly one length behind lastChunk.
        /// </summary>
        public static float chunkSize = 50;
        /// <summary>
        /// Seconds that must pass between speed increases in FixedUpdate.
        /// </summary>
        public float lastime = 7f;
        public static Vector3 moveVector = new Vector3(1.0f, 0.0f, 0.0f);
        /// <summary>
        /// The last GameManager whose Awake ran; Awake assigns it before spawning any chunk.
        /// </summary>
        public static GameManager get;
        /// <summary>
        /// Best score, loaded from the highScoreValue key in Start and raised only by SavedScore.
        /// </summary>
        public static int highScoreValue;
        public UIController Ui;

        /// <summary>
        /// Seconds since the last speed increase; set back to 0 every time speed grows.
        /// </summary>
        public float timeCheck;

        public Texture[] texture;
        public Texture[] FloorTextures;
        public Texture[] FootballTexture;
        
        public GameObject BackGround;
        public Material[] Mat;
        public Renderer rend;
        /// <summary>
        /// One-shot guard for challenge completion. Start sets it true, and whichever challenge
        /// branch fires clears it, so later physics steps skip all reward code until Start runs
        /// again.
        /// </summary>
        public bool isChallenge = true;

        public Cube_Controller cube;

        /// <summary>
        /// Rearmost spawned chunk. DestroyChunk reads its position to place the next chunk and then
        /// replaces it with that new chunk.
        /// </summary>
        public static GameObject lastChunk;
          /// <summary>
          /// Saved team texture index, read from the id key and used to index texture.
          /// </summary>
          public int StoreTextureID;
        public int StoreFloorid;
        public int FootBallStoreID;
        /// <summary>
        /// Index of the most recently spawned chunk prefab; InstantiateChunk advances it before
        /// each spawn.
        /// </summary>
        public int id;
        /// <summary>
        /// Copy of the persisted GemsStore value. Purchases and rewards reread it before computing
        /// a new total, so the stored amount is the base.
        /// </summary>
        public int StoreValue;
        /// <summary>
        /// Seconds since OnChallengePlay reset it. The time goals of challenges 4 to 8 and 10
        /// compare against it.
        /// </summary>
        public      float timeChallenge;

        public TicketDragHandler MouseScript;

        public GameObject Curving;
        public GameObject challengePanel;
        /// <summary>
        /// Active challenge number, 1 to 10, set by Challenge. For any other value, FixedUpdate
        /// checks no goal.
        /// </summary>
        public int IdForChallenge;
        public Text ChallengeText;
        public Text ChallengeScoreText;

        public GameObject ChallengeCompletePanel;
        public bool ChallengeBoosterCheck;
        /// <summary>
        /// Set false by each challenge branch in FixedUpdate when it completes.
        /// </summary>
        public bool ChallengeforStopSpeed = true;
        /// <summary>
        /// Set true by whichever challenge branch completes.
        /// </summary>
        public bool OnLevelComplete;

        public   int PriceofGem;

        public JustGameData justGameData;
        public Test saveData;

        /// <summary>
        /// Every distinct material found on scene renderers in Start. Entry 0 receives the team
        /// texture and entry 2 the road texture.
        /// </summary>
        public List<Material> listMaterials;
        public GameObject NotEnoughDiamonds;

        public Material material;

        /// <summary>
        /// Per-country objects that are deactivated once the matching country key is 1, both in
        /// Start and right after a purchase in TextureChanged.
        /// </summary>
        public GameObject ArgentinaGems;
        public GameObject EnglandGems;
        public GameObject GermanyGems;
        public GameObject ItalyGems;
        public GameObject SpainGems;
        public GameObject RussiaGems;
        public GameObject AustraliaGems;
        public GameObject DenmarkGems;
        public GameObject FranceGems;
        public GameObject JapanGems;
        public GameObject KoreaGems;
        public GameObject MexicoGems;
        public GameObject NetherlandsGems;
        public GameObject PortugalGems;
        public GameObject SaudiaGems;
        public GameObject USAGems;

        /// <summary>
        /// Per-floor objects that are deactivated once the Floor1 to Floor9 key for that floor is
        /// 1, in Start and after a purchase in FloorTexture.
        /// </summary>
        public GameObject FloorGems;
        public GameObject Floor2Gems;
        public GameObject Floor3Gems;
        public GameObject Floor4Gems;
        public GameObject Floor5Gems;
        public GameObject Floor6Gems;
        public GameObject Floor7Gems;
        public GameObject Floor8Gems;
        public GameObject Floor9Gems;

        public GameObject Football1Gems;
        public GameObject Football2Gems;
        public GameObject Football3Gems;
        public GameObject Football4Gems;
        public GameObject Football5Gems;
        public GameObject Football6Gems;
        public GameObject Football7Gems;
        public Text NotEnoughDiamondText;
        public int PassingID;
        
        public GameData[] ScriptableObjects;

        private static int SaveChallengeID;
        int Local_id;
        int Local_price;
        bool Local_isfootballPurchased;

        /// <summary>
        /// Material whose main texture is switched to the chosen ball texture, in Start and in
        /// FootballChangeTextureCheck.
        /// </summary>
        [SerializeField] Material myMat;

        /// <summary>
        /// Per-ball objects indexed by ball id; an entry is deactivated once that ball is bought.
        /// </summary>
        public GameObject[] GemsArray;
        public GameObject[] GemsText;
        /// <summary>
        /// Challenge result labels. Index i belongs to challenge i+1 and matches the slot passed to
        /// justGameData.Status.
        /// </summary>
        public Text[] challengeTexts;
        /// <summary>
        /// Lays down the starting road. With chunkSize 50, five chunks are placed at x = 0, -50,
        /// -100, -150 and -200. InstantiateChunk increments id before spawning, so prefabs 1 to 5
        /// are used. lastChunk is assigned on every pass except when id is 2, so after the loop it
        /// holds the id 5 chunk at x = -200, which is where DestroyChunk extends the road.
        /// </summary>
        void Awake()
        {
            get = this;
            // Start and FixedUpdate depend on cube. FindObjectOfType returns null when the scene
            // holds no Cube_Controller.
            cube = FindObjectOfType<Cube_Controller>();

            for (int i = 0; i < 5; i++)
            {
                GameObject go = InstantiateChunk();
                // Each chunk sits one chunkSize further along negative x than the one before; for
                // example, i = 3 gives x = -150.
                go.transform.position = new Vector3(-i * chunkSize, 0f, 0f);
                if (id != 2)
                {
                    lastChunk = go;
                }
            }
        }

        /// <summary>
        /// Resets run state and restores saved choices. It zeroes speed so nothing advances until
        /// OnChallengePlay, then loads the high score, gems and texture ids from PlayerPrefs. It
        /// applies those ids to shared materials and the background, labels completed challenges,
        /// and hides the gem objects of owned items. PlayerPrefs.GetInt returns 0 for a missing
        /// key, so a first launch selects texture, floor and ball 0 and treats nothing as owned.
        /// </summary>
        void Start()
        {
            // Re-arms the one-shot challenge guard for this scene, so exactly one completion can
            // fire per load.
            isChallenge = true;

            // A zero speed keeps the run frozen until OnChallengePlay sets 45.
            speed = 0;
            Debug.Log(cube.x);
            Ui = FindObjectOfType<UIController>();

            //Score
            highScoreValue = PlayerPrefs.GetInt("highScoreValue");
            Debug.Log("High score value = " + highScoreValue);

            // Gem total as saved. Purchases and rewards overwrite StoreValue from this same key
            // before they use it.
            StoreValue = PlayerPrefs.GetInt("GemsStore");
            StoreTextureID = PlayerPrefs.GetInt("id");
            StoreFloorid = PlayerPrefs.GetInt("Floorid");
            FootBallStoreID = PlayerPrefs.GetInt("FootballID");

            // The label shows the saved best right away; SavedScore updates it later only on a new
            // record.
            HighScoreText.text = highScoreValue.ToString();

            // Collects the renderers of active scene objects. Their shared materials feed
            // listMaterials below.
            Renderer[] renderers = FindObjectsOfType(typeof(Renderer)) as Renderer[];
            rend = BackGround.GetComponent<Renderer>();
            // The background takes Mat indexed by the saved floor id, the same index FloorTexture
            // writes, so Mat needs an entry for every floor id 0 to 9.
            rend.material = Mat[PlayerPrefs.GetInt("Floorid")];
            listMaterials = new List<Material>();
            MouseScript = FindObjectOfType<TicketDragHandler>();
            foreach (Renderer r in renderers)
                listMaterials.AddRange(r.sharedMaterials);

            // Distinct drops repeated materials. The list must still hold at least three entries
            // for the ElementAt(0) and ElementAt(2) calls that follow, and which material lands at
            // each index follows the order in which renderers were found.
            listMaterials = listMaterials.Distinct().ToList();

            // texture and FloorTextures need entries for whatever ids were saved, because the
            // saved values index them directly.
            listMaterials.ElementAt(0).mainTexture = texture[StoreTextureID];
            listMaterials.ElementAt(2).mainTexture = FloorTextures[StoreFloorid];


            // Hides the gem object of each ball whose Ball<id> key is 1, the key
            // FootballChangeTextureCheck writes on purchase. item.id indexes GemsArray directly,
            // so GemsArray must cover every id in the list.
            foreach (var item in saveData.myFootballList)
            {
                // HasKey is checked first, so balls that were never bought are skipped without
                // reading a value.
                if (PlayerPrefs.HasKey("Ball" + item.id))
                {
                    if(PlayerPrefs.GetInt("Ball"+item.id)==1)
                    {
                      GemsArray[item.id].SetActive(false);
                    }
                }
            }
            // Restores the ball chosen last through TextureKey, falling back to 0 when the key is
            // absent. A null result leaves myMat with its current texture.
            var currentFootballBall = saveData.getCurrenFootball(PlayerPrefs.GetInt("TextureKey",0));

            if (currentFootballBall != null)
            {
                myMat.mainTexture = currentFootballBall.myTexture;
            }
            // Initialize runs only while IsInitialized is false, with one slot for each challenge
            // label.
            if (!justGameData.IsInitialized)
            {
                justGameData.Initialize(challengeTexts.Length);
            }
            // Each label shows Completed or stays blank according to the stored status at the same
            // index; for example, slot 0 reflects challenge 1.
            for(int i = 0; i < challengeTexts.Length; i++)
            {
                if(justGameData.GetStatus(i))
                {
                    challengeTexts[i].text = "Completed";
                }
                else
                {
                    challengeTexts[i].text = string.Empty;
                }
            }
            // Each country key is set to 1 by a purchase in TextureChanged, and a match hides that
            // country's gem object. The keys Aus, Den and Saudia are spelled exactly as
            // TextureChanged writes them.
            if (PlayerPrefs.GetInt("Argentina") == 1)
            {
                ArgentinaGems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("England") == 1)
            {
                EnglandGems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Germany") == 1)
            {
                GermanyGems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Italy") == 1)
            {
                ItalyGems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Spain") == 1)
            {
                SpainGems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Russia") == 1)
            {
                RussiaGems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Aus") == 1)
            {
                AustraliaGems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Den") == 1)
            {
                DenmarkGems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("France") == 1)
            {
                FranceGems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Japan") == 1)
            {
                JapanGems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Korea") == 1)
            {
                KoreaGems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Mexico") == 1)
            {
                MexicoGems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Netherlands") == 1)
            {
                NetherlandsGems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Portugal") == 1)
            {
                PortugalGems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Saudia") == 1)
            {
                SaudiaGems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("USA") == 1)
            {
                USAGems.SetActive(false);
            }

            //Floor Gems
            if (PlayerPrefs.GetInt("Floor1") == 1)
            {
                // The Floor1 to Floor9 keys are written by FloorTexture on purchase, and each set
                // key hides its gem object in the same way as the country checks above.
                FloorGems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Floor2") == 1)
            {
                Floor2Gems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Floor3") == 1)
            {
                Floor3Gems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Floor4") == 1)
            {
                Floor4Gems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Floor5") == 1)
            {
                Floor5Gems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Floor6") == 1)
            {
                Floor6Gems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Floor7") == 1)
            {
                Floor7Gems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Floor8") == 1)
            {
                Floor8Gems.SetActive(false);
            }
            if (PlayerPrefs.GetInt("Floor9") == 1)
            {
                Floor9Gems.SetActive(false);
            }

            // The banner is requested only when an AdsManager instance exists.
            if (AdsManager.Instance != null) AdsManager.Instance.ShowBanner();
        }

        /// <summary>
        /// Advances id, wrapping from 11 back to 0, and instantiates that prefab, so spawns cycle
        /// 1, 2, ..., 10, 0, 1 and onward. Placement is left to the caller; until moved, the clone
        /// sits at the prefab's own position.
        /// </summary>
        GameObject InstantiateChunk()
        {
            id++;
            // The wrap keeps id within 0 to 10: after 10 comes 11, which is reset to 0 before
            // indexing.
            if (id == 11)
            {
                id = 0;
            }
            return Instantiate(chunks[id]);
        }

        /// <summary>
        /// Runs once per physics step. It advances both timers, refreshes the score label and ramps
        /// speed. It then tests the active challenge's goal and, on success, freezes the run, pays
        /// gems and shows the completion panel. Finally it rewrites the four gem labels from
        /// cube.x. Each branch also requires isChallenge, so at most one completion happens until
        /// Start runs again.
        /// </summary>
        void FixedUpdate()
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so both timers grow
            // by that step on each call.
            timeCheck += Time.deltaTime;

            // The label is rewritten every step, so any change to scoreValue shows within one
            // physics step.
            score.text = scoreValue.ToString();

            timeChallenge += Time.deltaTime;
           
            // Starting from 45, the ramp gives 49, 53 and so on up to 77, then 81, at which point
            // speed < 80 fails and the ramp stops; starting from 0, it stops at exactly 80.
            // Nothing happens until Ui.isSpeedIncreased is true, which OnChallengePlay sets.
            if (timeCheck > lastime && speed < 80 && Ui.isSpeedIncreased == true)
            {
                speed += 4f;
                timeCheck = 0f;
            }


            if (IdForChallenge == 1)
            {

                // Score goals compare with ==, so this branch completes on a step where scoreValue
                // equals 50 while the guard is still set.
                if (scoreValue == 50 && isChallenge == true)
                {
                    // Status is given the zero-based slot, so challenge 1 maps to slot 0, the slot
                    // whose label Start marks Completed.
                    justGameData.Status(IdForChallenge-1);
                    ChallengeforStopSpeed = false;
                    speed = 0;
                    // Clearing the guard stops this and every other branch from firing again on
                    // later steps.
                    isChallenge = false;
                    OnLevelComplete = true;
                    // Writes 1 under SaveChallengeID; only challenge 1 writes this key.
                    PlayerPrefs.SetInt("SaveChallengeID", 1);
                    // StopBoostSpeed runs as a coroutine on this component. StopCoroutine with a
                    // string stops a StopSpeed coroutine that was started by name on the cube.
                    StartCoroutine(cube.StopBoostSpeed());
                    cube.StopCoroutine("StopSpeed");
                    // With its collider disabled, the cube registers no further collisions once
                    // the run is frozen.
                    cube.GetComponent<Collider>().enabled = false;
                    // The reward is added to the stored GemsStore rather than to cube.x. For
                    // example, with 20 saved, cube.x becomes 27 and 27 is written back.
                    StoreValue = PlayerPrefs.GetInt("GemsStore");
                    cube.x = StoreValue + 7;
                    PlayerPrefs.SetInt("GemsStore", cube.x);

                    // The completion panel's label takes the final score, and the running score
                    // label is hidden.
                    ChallengeScoreText.text = scoreValue.ToString();
                    score.enabled = false;
                    // OnChallengeComplete clears chID and turns off the controls before the
                    // completion panel is shown.
                    OnChallengeComplete();
                    ChallengeCompletePanel.SetActive(true);

                }
            }

            if (IdForChallenge == 2)
            {
                // Same completion steps as challenge 1, with a goal of exactly 75 points and a
                // reward of 10 gems.
                if (scoreValue == 75 && isChallenge == true)
                {
                    ChallengeforStopSpeed = false;
                     justGameData.Status(IdForChallenge- 1);
                    speed = 0;
                    OnLevelComplete = true;
                    isChallenge = false;
                    StartCoroutine(cube.StopBoostSpeed());
                    cube.StopCoroutine("StopSpeed");
                    cube.GetComponent<Collider>().enabled = false;
                    StoreValue = PlayerPrefs.GetInt("GemsStore");
                    cube.x = StoreValue + 10;
                    PlayerPrefs.SetInt("GemsStore", cube.x);

                    ChallengeScoreText.text = scoreValue.ToString();
                    score.enabled = false;
                    OnChallengeComplete();
                    ChallengeCompletePanel.SetActive(true);

                }
            }

            if (IdForChallenge == 3)
            {
                // Goal of exactly 100 points and a reward of 15 gems. The gems are saved here
                // before the cube coroutines are touched.
                if (scoreValue == 100 && isChallenge == true)
                {
                    isChallenge = false;
                    justGameData.Status(IdForChallenge - 1);
                    OnLevelComplete = true;
                    ChallengeforStopSpeed = false;
                    speed = 0;
                    StoreValue = PlayerPrefs.GetInt("GemsStore");
                    cube.x = StoreValue + 15;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    StartCoroutine(cube.StopBoostSpeed());
                    cube.StopCoroutine("StopSpeed");
                    cube.GetComponent<Collider>().enabled = false;
                    ChallengeScoreText.text = scoreValue.ToString();
                    score.enabled = false;
                    OnChallengeComplete();
                    ChallengeCompletePanel.SetActive(true);
                }
            }

            if (IdForChallenge == 4)
            {
                // Time goals compare with >=, so they complete on the first step at or past 20
                // seconds since OnChallengePlay. Reward: 7 gems added to the stored total.
                if (timeChallenge >= 20 && isChallenge == true)
                {
                    speed = 0;
                    justGameData.Status(IdForChallenge - 1);
                    OnLevelComplete = true;
                    isChallenge = false;
                    ChallengeforStopSpeed = false;
                    StartCoroutine(cube.StopBoostSpeed());
                    cube.StopCoroutine("StopSpeed");
                    cube.GetComponent<Collider>().enabled = false;

                    StoreValue = PlayerPrefs.GetInt("GemsStore");
                    cube.x = StoreValue + 7;
                    PlayerPrefs.SetInt("GemsStore", cube.x);

                    ChallengeScoreText.text = scoreValue.ToString();
                    score.enabled = false;
                    Debug.Log("Time completed");
                    OnChallengeComplete();
                    ChallengeCompletePanel.SetActive(true);

                }
            }

            if (IdForChallenge == 5)
            {
                // Survival goal of 40 seconds, rewarded with 14 gems on top of GemsStore.
                if (timeChallenge >= 40 && isChallenge == true)
                {
                    speed = 0;
                    isChallenge = false;
                    justGameData.Status(IdForChallenge - 1);
                    OnLevelComplete = true;
                    ChallengeforStopSpeed = false;
                    StartCoroutine(cube.StopBoostSpeed());
                    cube.StopCoroutine("StopSpeed");
                    cube.GetComponent<Collider>().enabled = false;
                    StoreValue = PlayerPrefs.GetInt("GemsStore");
                    cube.x = StoreValue + 14;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    ChallengeScoreText.text = scoreValue.ToString();
                    score.enabled = false;
                    Debug.Log("Time completed");
                    OnChallengeComplete();
                    ChallengeCompletePanel.SetActive(true);

                }
            }

            if (IdForChallenge == 6)
            {
                // Survival goal of 80 seconds, rewarded with 30 gems.
                if (timeChallenge >= 80 && isChallenge == true)
                {
                    speed = 0;
                    isChallenge = false;
                    justGameData.Status(IdForChallenge - 1);
                    OnLevelComplete = true;
                    ChallengeforStopSpeed = false;
                    StartCoroutine(cube.StopBoostSpeed());
                    cube.StopCoroutine("StopSpeed");
                    cube.GetComponent<Collider>().enabled = false;
                    StoreValue = PlayerPrefs.GetInt("GemsStore");
                    cube.x = StoreValue + 30;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    ChallengeScoreText.text = scoreValue.ToString();
                    score.enabled = false;
                    Debug.Log("Time completed");
                    OnChallengeComplete();
                    ChallengeCompletePanel.SetActive(true);

                }
            }

            if (IdForChallenge == 7)
            {
                // Survival goal of 150 seconds, rewarded with 40 gems.
                if (timeChallenge >= 150 && isChallenge == true)
                {
                    speed = 0;
                    isChallenge = false;
                    OnLevelComplete = true;
                    justGameData.Status(IdForChallenge - 1);
                    ChallengeforStopSpeed = false;
                    StartCoroutine(cube.StopBoostSpeed());
                    cube.StopCoroutine("StopSpeed");
                    cube.GetComponent<Collider>().enabled = false;
                    StoreValue = PlayerPrefs.GetInt("GemsStore");
                    cube.x = StoreValue + 40;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    ChallengeScoreText.text = scoreValue.ToString();
                    score.enabled = false;
                    Debug.Log("Time completed");
                    OnChallengeComplete();
                    ChallengeCompletePanel.SetActive(true);

                }
            }

            if (IdForChallenge == 8)
            {
                // Survival goal of 200 seconds, rewarded with 60 gems, the largest time-only
                // reward.
                if (timeChallenge >= 200 && isChallenge == true)
                {
                    speed = 0;
                    isChallenge = false;
                    OnLevelComplete = true;
                    justGameData.Status(IdForChallenge - 1);
                    ChallengeforStopSpeed = false;
                    StartCoroutine(cube.StopBoostSpeed());
                    cube.StopCoroutine("StopSpeed");
                    cube.GetComponent<Collider>().enabled = false;
                    StoreValue = PlayerPrefs.GetInt("GemsStore");
                    cube.x = StoreValue + 60;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    ChallengeScoreText.text = scoreValue.ToString();
                    score.enabled = false;
                    Debug.Log("Time completed");
                    OnChallengeComplete();
                    ChallengeCompletePanel.SetActive(true);

                }
            }

            if (IdForChallenge == 9)
            {

                // Score goal of exactly 175 points, rewarded with 25 gems, even though the branch
                // also logs a time message.
                if (scoreValue == 175 && isChallenge == true)
                {
                    speed = 0;
                    isChallenge = false;
                    OnLevelComplete = true;
                    justGameData.Status(IdForChallenge - 1);
                    ChallengeforStopSpeed = false;
                    StartCoroutine(cube.StopBoostSpeed());
                    cube.StopCoroutine("StopSpeed");
                    cube.GetComponent<Collider>().enabled = false;

                    StoreValue = PlayerPrefs.GetInt("GemsStore");
                    cube.x = StoreValue + 25;
                    PlayerPrefs.SetInt("GemsStore", cube.x);

                    ChallengeScoreText.text = scoreValue.ToString();
                    score.enabled = false;
                    Debug.Log("Time completed");
                    OnChallengeComplete();
                    ChallengeCompletePanel.SetActive(true);

                }
            }

            if (IdForChallenge == 10)
            {
                // Completes once both goals of the text hold: 300 seconds survived and 100 points
                // scored.
                if (timeChallenge >= 300 && scoreValue >= 100 && isChallenge == true)
                {
                    speed = 0;
                    isChallenge = false;
                    OnLevelComplete = true;
                    justGameData.Status(IdForChallenge - 1);
                    ChallengeforStopSpeed = false;
                    StartCoroutine(cube.StopBoostSpeed());
                    cube.StopCoroutine("StopSpeed");
                    cube.GetComponent<Collider>().enabled = false;
                    StoreValue = PlayerPrefs.GetInt("GemsStore");
                    // Largest reward of all the challenges: stored gems plus 50, so 100 saved
                    // becomes 150.
                    cube.x = StoreValue + 50;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    ChallengeScoreText.text = scoreValue.ToString();
                    score.enabled = false;
                    Debug.Log("Time completed");
                    OnChallengeComplete();
                    ChallengeCompletePanel.SetActive(true);
                }
            }

            // Rewritten every step from cube.x, so a change made to cube.x anywhere shows in all
            // four labels within one physics step.
            cube.Gems.text = string.Empty + cube.x.ToString();
            cube.Gems2.text = string.Empty + cube.x.ToString();
            cube.Gems3.text = string.Empty + cube.x.ToString();
            cube.Gems4.text = string.Empty + cube.x.ToString();
        }

        /// <summary>
        /// Recycles road. It destroys the chunk passed in and appends a new one, one chunkSize
        /// behind the current lastChunk, which then becomes the new lastChunk. For example, a
        /// lastChunk at x = -200 gives a new chunk at -250. The position is read before
        /// InstantiateChunk replaces lastChunk, because the step must be measured from the old rear
        /// chunk.
        /// </summary>
        public void DestroyChunk(MoveElement_Chunk moveElement)
        {
            Vector3 newLastPos = GameManager.lastChunk.transform.position;
            // Subtracting keeps the road growing toward negative x, in the same direction Awake
            // laid it out.
            newLastPos.x -= GameManager.chunkSize;
            Destroy(moveElement.gameObject);
            GameManager.lastChunk = InstantiateChunk();
            // Placement happens after spawning because InstantiateChunk leaves the clone at the
            // prefab's own position.
            lastChunk.transform.position = newLastPos;
        }

        /// <summary>
        /// Records a new best only when the run's score is strictly greater than highScoreValue; a
        /// tie or a lower score changes nothing. On a new best it posts to the leaderboard, stores
        /// the highScoreValue key that Start reads, and updates the label.
        /// </summary>
        public void SavedScore()
        {
            if (scoreValue > highScoreValue)
            {
                highScoreValue = scoreValue;
                LeaderBoardManager.Instance.PostScore(highScoreValue, "LEADERBOARD_ID_PLACEHOLDER");
                PlayerPrefs.SetInt("highScoreValue", highScoreValue);
                HighScoreText.text = highScoreValue.ToString();
            }

        }


        #region Challenge..
        /// <summary>
        /// Challenges..
        /// </summary>
        /// <param name="ChallengeID"></param>
        public void Challenge(int ChallengeID)
        {
            // Selects a challenge. Each ID from 1 to 10 sets its goal text, stores the ID in
            // IdForChallenge for FixedUpdate to check, persists it under chID and sets
            // ChallengeBoosterCheck. Any other ID changes nothing. Each goal text states the same
            // threshold that FixedUpdate tests for that ID.
            if (ChallengeID == 1)
            {
                ChallengeText.text = "Score 50 points.";
                IdForChallenge = ChallengeID;
                // chID holds the selected challenge until OnChallengeComplete resets it to 0.
                PlayerPrefs.SetInt("chID", IdForChallenge);
                ChallengeBoosterCheck = true;
            }

            if (ChallengeID == 2)
            {
                ChallengeText.text = "Score 75 points.";
                IdForChallenge = ChallengeID;
                PlayerPrefs.SetInt("chID", IdForChallenge);
                ChallengeBoosterCheck = true;
            }
            if (ChallengeID == 3)
            {
                ChallengeText.text = "Score 100 points.";
                IdForChallenge = ChallengeID;
                PlayerPrefs.SetInt("chID", IdForChallenge);
                ChallengeBoosterCheck = true;
            }
            if (ChallengeID == 4)
            {
                ChallengeText.text = "Survive 20 seconds.";
                IdForChallenge = ChallengeID;
                PlayerPrefs.SetInt("chID", IdForChallenge);
                ChallengeBoosterCheck = true;
            }
            if (ChallengeID == 5)
            {
                ChallengeText.text = "Survive 40 seconds.";
                IdForChallenge = ChallengeID;
                PlayerPrefs.SetInt("chID", IdForChallenge);
                ChallengeBoosterCheck = true;
            }
            if (ChallengeID == 6)
            {
                ChallengeText.text = "Survive 80 seconds.";
                IdForChallenge = ChallengeID;
                PlayerPrefs.SetInt("chID", IdForChallenge);
                ChallengeBoosterCheck = true;
            }
            if (ChallengeID == 7)
            {
                ChallengeText.text = "Survive 150 seconds.";
                IdForChallenge = ChallengeID;
                PlayerPrefs.SetInt("chID", IdForChallenge);
                ChallengeBoosterCheck = true;
            }
            if (ChallengeID == 8)
            {
                ChallengeText.text = "Survive 200 seconds.";
                IdForChallenge = ChallengeID;
                PlayerPrefs.SetInt("chID", IdForChallenge);
                ChallengeBoosterCheck = true;
            }
            if (ChallengeID == 9)
            {
                ChallengeText.text = "Score 175 points.";
                IdForChallenge = ChallengeID;
                PlayerPrefs.SetInt("chID", IdForChallenge);
                ChallengeBoosterCheck = true;
            }
            if (ChallengeID == 10)
            {
                ChallengeText.text = "Score 100 points and survive 300 seconds.";
                // Only challenge 10 sets a font size; the other IDs leave the label at whatever
                // size it already has.
                ChallengeText.fontSize = 55;
                IdForChallenge = ChallengeID;
                PlayerPrefs.SetInt("chID", IdForChallenge);
                ChallengeBoosterCheck = true;
            }
        }
        #endregion


        #region Play Chllengei
        /// <summary>
        /// Starts a challenge run. It zeroes timeChallenge so time goals count from this moment,
        /// enables the speed ramp, and hides the selection panel. It turns on the trail, the
        /// animation, drag input and the Curving object, then sets speed to 45. Call it after
        /// Challenge so that IdForChallenge names the goal.
        /// </summary>
        public void OnChallengePlay()
        {
            timeChallenge = 0;

            // FixedUpdate's speed ramp stays idle until this flag is true.
            Ui.isSpeedIncreased = true;
            challengePanel.SetActive(false);
            cube.Trail.SetActive(true);
            cube.SetAnimatorTrue();
            MouseScript.MouseDrag = true;
            Curving.SetActive(true);

            // Starting speed for the ramp, which then reaches 81 after nine increases.
            speed = 45;
        }
        #endregion


        /// <summary>
        /// Ends the run. It resets chID to 0, hides the menu panel, turns off the trail, animator,
        /// drag input and Curving, and sets speed to 0. FixedUpdate calls it from every completing
        /// branch; it neither pays gems nor shows the completion panel itself.
        /// </summary>
        public void OnChallengeComplete()
        {
            Debug.Log("OnChallengeComplete");
            // Resetting to 0 clears the persisted selection that Challenge stored.
            PlayerPrefs.SetInt("chID", 0);
            Ui.MenuPanel.SetActive(false);
            cube.Trail.SetActive(false);
            cube.animator.enabled = false;
            MouseScript.MouseDrag = false;
            Curving.SetActive(false);
            speed = 0;
        }

        /// <summary>
        /// Buys or selects team texture id. Id 0 is free and selectable at any time. For ids 1 to
        /// 16 there are three outcomes: if the country key is 0 and StoreValue covers the price, it
        /// pays, sets the key, selects the team and hides the gem object; if the key is already 1,
        /// it only selects; otherwise it vibrates and shows the not-enough panel. Selecting writes
        /// texture[id] to listMaterials entry 0 and saves id, which Start restores.
        /// </summary>
        public void TextureChanged(int id)
        {
            // Price checks use the stored GemsStore total, not cube.x.
            StoreValue = PlayerPrefs.GetInt("GemsStore");
            if (id == 0)
            {
                // Team 0 has no ownership key and no price.
                PlayerPrefs.SetInt("id", id);
                listMaterials.ElementAt(0).mainTexture = texture[id];
            }

            if (id == 1)
            {
                Debug.Log("Argentina");
                // Example: with 70 gems stored and Argentina unowned, 70 >= 65 passes, the
                // purchase leaves 5, and the key becomes 1. With 50 stored, the else branch runs
                // instead.
                if (PlayerPrefs.GetInt("Argentina") == 0 && StoreValue >= 65)
                {
                    ArgentinaGems.SetActive(false);
                    PlayerPrefs.SetInt("Argentina", 1);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                    PlayerPrefs.SetInt("id", id);
                    // The new total goes to cube.x, GemsStore and all four gem labels together, so
                    // they hold the same value.
                    cube.x = StoreValue-65;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Argentina") == 1)
                {
                    // Already owned: the team is reselected without charging and without showing
                    // the panel.
                    PlayerPrefs.SetInt("id", id);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                }
                else
                {
                    Debug.Log("Entered");
                    // Failure path: a 30 vibration, then the panel with a team message; nothing is
                    // saved or charged.
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new teams.";
                }
            }

            if (id == 2)
            {
                Debug.Log("England");
                // Same three-way pattern, with a price of 35; the remaining blocks differ only in
                // key, price and gem object.
                if (StoreValue >= 35 && PlayerPrefs.GetInt("England") == 0)
                {
                    PlayerPrefs.SetInt("England", 1);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                    PlayerPrefs.SetInt("id", id);
                    cube.x = StoreValue - 35;
                    EnglandGems.SetActive(false);
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("England") == 1)
                {
                    PlayerPrefs.SetInt("id", id);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                }
                else
                {
                    Vibration.Vibrate(30);
                   NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new teams.";
                }
            }

            if (id == 3)
            {
                Debug.Log("Germany");
                if (StoreValue >= 40 && PlayerPrefs.GetInt("Germany") == 0)
                {
                    PlayerPrefs.SetInt("Germany", 1);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                    PlayerPrefs.SetInt("id", id);
                    cube.x = StoreValue - 40;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    GermanyGems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Germany") == 1)
                {
                    PlayerPrefs.SetInt("id", id);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new teams.";
                }
            }

            if (id == 4)
            {
                Debug.Log("Italy");
                if (StoreValue >= 55 && PlayerPrefs.GetInt("Italy") == 0)
                {
                    PlayerPrefs.SetInt("Italy", 1);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                    PlayerPrefs.SetInt("id", id);
                    cube.x = StoreValue - 55;
                    ItalyGems.SetActive(false);
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Italy") == 1)
                {
                    PlayerPrefs.SetInt("id", id);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new teams.";
                }
            }

            if (id == 5)
            {
                Debug.Log("Spain");
                if (StoreValue >= 60 && PlayerPrefs.GetInt("Spain") == 0)
                {
                    PlayerPrefs.SetInt("Spain", 1);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                    PlayerPrefs.SetInt("id", id);
                    cube.x = StoreValue - 60;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    SpainGems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Spain") == 1)
                {
                    PlayerPrefs.SetInt("id", id);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new teams.";
                }
            }

            if (id == 6)
            {
                Debug.Log("Russia");
                if (StoreValue >= 20 && PlayerPrefs.GetInt("Russia") == 0)
                {
                    PlayerPrefs.SetInt("Russia", 1);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                    PlayerPrefs.SetInt("id", id);
                    cube.x = StoreValue - 20;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    RussiaGems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Russia") == 1)
                {
                    PlayerPrefs.SetInt("id", id);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new teams.";
                }
            }

            // This team's ownership key is Aus, the same key Start reads to hide AustraliaGems.
            if (id == 7)
            {
                Debug.Log("Aus");
                if (StoreValue >= 70 && PlayerPrefs.GetInt("Aus") == 0)
                {
                    PlayerPrefs.SetInt("Aus", 1);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                    PlayerPrefs.SetInt("id", id);
                    cube.x = StoreValue - 70;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    AustraliaGems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Aus") == 1)
                {
                    PlayerPrefs.SetInt("id", id);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new teams.";
                }
            }

            // This team's ownership key is Den, matching the key Start checks for DenmarkGems.
            if (id == 8)
            {
                Debug.Log("Denmark");
                if (StoreValue >= 75 && PlayerPrefs.GetInt("Den") == 0)
                {
                    PlayerPrefs.SetInt("Den", 1);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                    PlayerPrefs.SetInt("id", id);
                    cube.x = StoreValue - 75;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    DenmarkGems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Den") == 1)
                {
                    PlayerPrefs.SetInt("id", id);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new teams.";
                }
            }

            if (id == 9)
            {
                Debug.Log("France");
                if (StoreValue >= 80 && PlayerPrefs.GetInt("France") == 0)
                {
                    PlayerPrefs.SetInt("France", 1);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                    PlayerPrefs.SetInt("id", id);
                    cube.x = StoreValue - 80;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    FranceGems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("France") == 1)
                {
                    PlayerPrefs.SetInt("id", id);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new teams.";
                }
            }

            if (id == 10)
            {
                Debug.Log("Japan");
                if (StoreValue >= 85 && PlayerPrefs.GetInt("Japan") == 0)
                {
                    PlayerPrefs.SetInt("Japan", 1);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                    PlayerPrefs.SetInt("id", id);
                    cube.x = StoreValue - 85;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    JapanGems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Japan") == 1)
                {
                    PlayerPrefs.SetInt("id", id);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new teams.";
                }
            }

            if (id == 11)
            {
                Debug.Log("Korea");
                if (StoreValue >= 90 && PlayerPrefs.GetInt("Korea") == 0)
                {
                    PlayerPrefs.SetInt("Korea", 1);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                    PlayerPrefs.SetInt("id", id);
                    cube.x = StoreValue - 90;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    KoreaGems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Korea") == 1)
                {
                    PlayerPrefs.SetInt("id", id);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new teams.";
                }
            }

            if (id == 12)
            {
                Debug.Log("Mexico");
                if (StoreValue >= 95 && PlayerPrefs.GetInt("Mexico") == 0)
                {
                    PlayerPrefs.SetInt("Mexico", 1);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                    PlayerPrefs.SetInt("id", id);
                    cube.x = StoreValue - 95;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    MexicoGems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Mexico") == 1)
                {
                    PlayerPrefs.SetInt("id", id);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new teams.";
                }
            }

            if (id == 13)
            {
                Debug.Log("Netherlands");
                if (StoreValue >= 100 && PlayerPrefs.GetInt("Netherlands") == 0)
                {
                    PlayerPrefs.SetInt("Netherlands", 1);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                    PlayerPrefs.SetInt("id", id);
                    cube.x = StoreValue - 100;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    NetherlandsGems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Netherlands") == 1)
                {
                    PlayerPrefs.SetInt("id", id);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new teams.";
                }
            }

            if (id == 14)
            {
                Debug.Log("Portugal");
                if (StoreValue >= 105 && PlayerPrefs.GetInt("Portugal") == 0)
                {
                    PlayerPrefs.SetInt("Portugal", 1);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                    PlayerPrefs.SetInt("id", id);
                    cube.x = StoreValue - 105;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    PortugalGems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Portugal") == 1)
                {
                    PlayerPrefs.SetInt("id", id);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new teams.";
                }
            }

            // This team's ownership key is Saudia, matching the key Start checks for SaudiaGems.
            if (id == 15)
            {
                Debug.Log("Saudia");
                if (StoreValue >= 110 && PlayerPrefs.GetInt("Saudia") == 0)
                {
                    PlayerPrefs.SetInt("Saudia", 1);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                    PlayerPrefs.SetInt("id", id);
                    cube.x = StoreValue - 110;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    SaudiaGems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Saudia") == 1)
                {
                    PlayerPrefs.SetInt("id", id);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new teams.";
                }
            }

            if (id == 16)
            {
                Debug.Log("USA");
                // The highest team price, 115 gems, applies here.
                if (StoreValue >= 115 && PlayerPrefs.GetInt("USA") == 0)
                {
                    PlayerPrefs.SetInt("USA", 1);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                    PlayerPrefs.SetInt("id", id);
                    cube.x = StoreValue - 115;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    USAGems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("USA") == 1)
                {
                    PlayerPrefs.SetInt("id", id);
                    listMaterials.ElementAt(0).mainTexture = texture[id];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new teams.";
                }
            }

        }



        /// <summary>
        /// Buys or selects road floorid, following the same pattern as TextureChanged. Floor 0 is
        /// free, and floors 1 to 9 are bought once through their Floor&lt;n&gt; key and only
        /// selected afterwards. Selecting sets FloorTextures[floorid] on listMaterials entry 2 and
        /// Mat[floorid] on the background renderer, and saves Floorid, which Start uses for both.
        /// Failures vibrate and show the panel with the road message.
        /// </summary>
        public void FloorTexture(int floorid)
        {

            // As with teams, the stored GemsStore total is the amount tested against prices.
            StoreValue = PlayerPrefs.GetInt("GemsStore");
            if (floorid == 0)
            {
                PlayerPrefs.SetInt("Floorid", floorid);
                listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                // Floor 0 needs no ownership key and costs nothing.
                rend.material = Mat[0];
            }

            if (floorid == 1)
            {
                Debug.Log("Floor1 Texture");
                // Example: with 25 gems stored, Floor1 is bought for 20 and 5 remain. A second
                // call finds Floor1 = 1 and only reselects it, without charging.
                if (StoreValue >= 20 && PlayerPrefs.GetInt("Floor1") == 0)
                {
                    PlayerPrefs.SetInt("Floor1", 1);
                    listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                    // The background and the road material change together, so both reflect the
                    // same floor id.
                    rend.material = Mat[1];
                    PlayerPrefs.SetInt("Floorid", floorid);
                    cube.x = StoreValue - 20;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    FloorGems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Floor1") == 1)
                {
                    // Owned floor: the texture, background material and saved Floorid are
                    // reapplied without any cost.
                    PlayerPrefs.SetInt("Floorid", floorid);
                    listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                    rend.material = Mat[1];
                }
                else
                {
                    // Too few gems: the call vibrates and shows the panel, and neither Floorid nor
                    // GemsStore changes.
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new roads.";
                }
            }


            if (floorid == 2)
            {
                Debug.Log("Floor2 Texture");

                if (StoreValue >= 35 && PlayerPrefs.GetInt("Floor2") == 0)
                {
                    PlayerPrefs.SetInt("Floor2", 1);
                    listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                    rend.material = Mat[2];
                    PlayerPrefs.SetInt("Floorid", floorid);
                    cube.x = StoreValue - 35;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    Floor2Gems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Floor2") == 1)
                {
                    PlayerPrefs.SetInt("Floorid", floorid);
                    listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                    rend.material = Mat[2];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new roads.";
                }
            }

            if (floorid == 3)
            {
                Debug.Log("Floor3 Texture");

                if (StoreValue >= 40 && PlayerPrefs.GetInt("Floor3") == 0)
                {
                    PlayerPrefs.SetInt("Floor3", 1);
                    listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                    rend.material = Mat[3];
                    PlayerPrefs.SetInt("Floorid", floorid);
                    cube.x = StoreValue - 40;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    Floor3Gems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Floor3") == 1)
                {
                    PlayerPrefs.SetInt("Floorid", floorid);
                    listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                    rend.material = Mat[3];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new roads.";
                }

            }

            if (floorid == 4)
            {

                Debug.Log("Floor4 Texture");

                if (StoreValue >= 55 && PlayerPrefs.GetInt("Floor4") == 0)
                {
                    PlayerPrefs.SetInt("Floor4", 1);
                    listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                    rend.material = Mat[4];
                    PlayerPrefs.SetInt("Floorid", floorid);
                    cube.x = StoreValue - 55;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    Floor4Gems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Floor4") == 1)
                {
                    PlayerPrefs.SetInt("Floorid", floorid);
                    listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                    rend.material = Mat[4];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new roads.";
                }

            }

            if (floorid == 5)
            {
                Debug.Log("Floor5 Texture");

                if (StoreValue >= 60 && PlayerPrefs.GetInt("Floor5") == 0)
                {
                    PlayerPrefs.SetInt("Floor5", 1);
                    listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                    rend.material = Mat[5];
                    PlayerPrefs.SetInt("Floorid", floorid);
                    cube.x = StoreValue - 60;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    Floor5Gems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Floor5") == 1)
                {
                    PlayerPrefs.SetInt("Floorid", floorid);
                    listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                    rend.material = Mat[5];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new roads.";
                }
            }

            if (floorid == 6)
            {
                Debug.Log("Floor6 Texture");

                if (StoreValue >= 65 && PlayerPrefs.GetInt("Floor6") == 0)
                {
                    PlayerPrefs.SetInt("Floor6", 1);
                    listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                    rend.material = Mat[6];
                    PlayerPrefs.SetInt("Floorid", floorid);
                    cube.x = StoreValue - 65;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    Floor6Gems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Floor6") == 1)
                {
                    PlayerPrefs.SetInt("Floorid", floorid);
                    listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                    rend.material = Mat[6];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new roads.";
                }

            }

            if (floorid == 7)
            {
                Debug.Log("Floor7 Texture");

                if (StoreValue >= 70 && PlayerPrefs.GetInt("Floor7") == 0)
                {
                    PlayerPrefs.SetInt("Floor7", 1);
                    listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                    rend.material = Mat[7];
                    PlayerPrefs.SetInt("Floorid", floorid);
                    cube.x = StoreValue - 70;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    Floor7Gems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Floor7") == 1)
                {
                    PlayerPrefs.SetInt("Floorid", floorid);
                    listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                    rend.material = Mat[7];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new roads.";
                }
            }

            if (floorid == 8)
            {
                Debug.Log("Floor8 Texture");
                if (StoreValue >= 80 && PlayerPrefs.GetInt("Floor8") == 0)
                {
                    PlayerPrefs.SetInt("Floor8", 1);
                    listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                    rend.material = Mat[8];
                    PlayerPrefs.SetInt("Floorid", floorid);
                    cube.x = StoreValue - 80;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    Floor8Gems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Floor8") == 1)
                {
                    PlayerPrefs.SetInt("Floorid", floorid);
                    listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                    rend.material = Mat[8];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new roads.";
                }

            }

            if (floorid == 9)
            {
                Debug.Log("Floor9 Texture");

                // The most expensive road, at 100 gems.
                if (StoreValue >= 100 && PlayerPrefs.GetInt("Floor9") == 0)
                {
                    PlayerPrefs.SetInt("Floor9", 1);
                    listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                    rend.material = Mat[9];
                    PlayerPrefs.SetInt("Floorid", floorid);
                    cube.x = StoreValue - 100;
                    PlayerPrefs.SetInt("GemsStore", cube.x);
                    Floor9Gems.SetActive(false);
                    cube.Gems.text = string.Empty + cube.x.ToString();
                    cube.Gems2.text = string.Empty + cube.x.ToString();
                    cube.Gems3.text = string.Empty + cube.x.ToString();
                    cube.Gems4.text = string.Empty + cube.x.ToString();
                }
                else if (PlayerPrefs.GetInt("Floor9") == 1)
                {
                    PlayerPrefs.SetInt("Floorid", floorid);
                    listMaterials.ElementAt(2).mainTexture = FloorTextures[floorid];
                    rend.material = Mat[9];
                }
                else
                {
                    Vibration.Vibrate(30);
                    NotEnoughDiamonds.SetActive(true);
                    NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new roads.";
                }

            }
        }

        /// <summary>
        /// Buys or selects ball ID from saveData, and an unknown ID that returns null does nothing.
        /// Ownership is read from a key equal to the ball's name; when that key is set, the ball is
        /// simply selected. Otherwise the price is compared with cube.x rather than GemsStore.
        /// Enough gems buys the ball and writes the name key, Ball&lt;ID&gt;, GemsStore and
        /// TextureKey; too few vibrates and shows the ball message.
        /// </summary>
        public void FootballChangeTextureCheck(int ID)
        {
            var currentFootball = saveData.getCurrenFootball(ID);
            if (currentFootball != null)
            {
                // The default of 0 treats a ball with no saved key as not owned.
                if (PlayerPrefs.GetInt(currentFootball.name, 0) == 1)
                {
                    print("Already Purchase");
                    myMat.mainTexture = currentFootball.myTexture;
                    // TextureKey is what Start reads to restore this ball on the next load.
                    PlayerPrefs.SetInt("TextureKey", ID);
                }
                else
                {
                    // A price equal to the total is enough: 30 gems and a price of 30 leaves 0.
                    if (currentFootball.price <= cube.x)
                    {
                        print("Purchase");
                        myMat.mainTexture = currentFootball.myTexture;
                        PlayerPrefs.SetInt(currentFootball.name, 1);
                        // Deducts from cube.x directly; the new total is then copied to the labels
                        // and to GemsStore.
                        cube.x -= currentFootball.price;
                        cube.Gems.text = string.Empty + cube.x.ToString();
                        cube.Gems2.text = string.Empty + cube.x.ToString();
                        cube.Gems3.text = string.Empty + cube.x.ToString();
                        cube.Gems4.text = string.Empty + cube.x.ToString();
                        // The entry in saveData is also flagged as purchased.
                        currentFootball.isFootballPurchase = true;
                        // Ball<ID> is the key Start checks to hide GemsArray[ID] on later loads.
                        PlayerPrefs.SetInt("Ball" + ID, 1);
                        PlayerPrefs.SetInt("GemsStore", cube.x);
                        PlayerPrefs.SetInt("TextureKey", ID);
                        // GemsArray is indexed by the same ID passed here, just as Start's loop
                        // indexes it by item.id.
                        GemsArray[ID].SetActive(false);
                    }
                    else
                    {
                        // Failure path: a 30 vibration and the panel with the ball message; the
                        // texture and the total stay unchanged.
                        Vibration.Vibrate(30);
                        NotEnoughDiamonds.SetActive(true);
                        NotEnoughDiamondText.text = "Collect more diamonds\n to unlock new balls";

                        StartCoroutine(HideDiamondText());
                    }
                }

            }

        }

        /// <summary>
        /// Coroutine that waits 0.1 seconds and then ends without changing any object.
        /// </summary>
        IEnumerator HideDiamondText()
        {
            yield return new WaitForSeconds(0.1f);
        }

        /// <summary>
        /// Activates the not-enough-diamonds panel.
        /// </summary>
        public void HIde()
        {
            NotEnoughDiamonds.SetActive(true);
        }

        #region  Revard Video

        /// <summary>
        /// Subscribes GiveReward before showing the ad, so the handler is already attached when the
        /// ad reports back. Unity Ads is used when hasUnityAds_RewardedVideo is true, otherwise
        /// AdMob, and both are asked for a Cash reward of 5. With no AdsManager instance, nothing
        /// happens.
        /// </summary>
        public void ShowRewardedVideo()
        {
            if (AdsManager.Instance)
            {
                // GiveReward removes this subscription on its first callback, so each call here
                // covers one ad result.
                AdsManager.Instance.OnRewardedVideoCallBack += GiveReward;
                if (AdsManager.Instance.hasUnityAds_RewardedVideo())
                {
                    AdsManager.Instance.ShowUnityAds_RewardedVideo(RewardType.Cash, 5);
                }
                else AdsManager.Instance.ShowAdmobRewardedVideo(RewardType.Cash, 5);
            }
        }


        /// <summary>
        /// Handles one ad callback. Only a completed video with a Cash reward pays out, through
        /// RewardedVideo. The handler unsubscribes itself on every result, including skipped or
        /// failed ones. The cash argument is not passed on, because RewardedVideo adds its own
        /// fixed amount.
        /// </summary>
        void GiveReward(RewardVideoResults result, RewardType reward, int cash)
        {
            if (result == RewardVideoResults.Complate)
            {
                if (reward == RewardType.Cash)
                {
                    RewardedVideo();
                }
            }
            // Unsubscribing after any result keeps a later ad from triggering this handler twice
            // from one subscription.
            AdsManager.Instance.OnRewardedVideoCallBack -= GiveReward;
        }


        /// <summary>
        /// Adds 5 gems to the stored total and updates cube.x, GemsStore and the four labels; for
        /// example, 12 stored becomes 17.
        /// </summary>
        public void RewardedVideo()
        {
            // The base is reread from GemsStore, so the payout builds on the persisted total
            // rather than on cube.x.
            StoreValue = PlayerPrefs.GetInt("GemsStore");

            cube.x = StoreValue + 5;
            PlayerPrefs.SetInt("GemsStore", cube.x);
            cube.Gems.text = string.Empty + cube.x.ToString();
            cube.Gems2.text = string.Empty + cube.x.ToString();
            cube.Gems3.text = string.Empty + cube.x.ToString();
            cube.Gems4.text = string.Empty + cube.x.ToString();

        }

        #endregion
    }
}
