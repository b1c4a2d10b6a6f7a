/*
 * Drives the menus, the start and restart flow, muting and ad calls. Each Application.LoadLevel
 * builds a new copy of this component, so the static flags ChallengeRestart, isRestart and
 * RewardPanelCheck carry the requested state across the reload. In the new scene Update reads
 * those flags and switches panels and game speed, and setTrue clears the flags 0.2 seconds later.
 * Start must run first, because it finds the GameManager, TicketDragHandler and Cube_Controller
 * that the other methods use.
 */
using UnityEngine;
using System.Collections;
using VacuumShaders.CurvedWorld;
using UnityEngine.UI;
using System;

public class UIController : MonoBehaviour
{

    public GameObject GameOverPanel;
    public GameManager gameManager;
    public GameObject MenuPanel;
    public GameObject Curving;
    public Text Score;
    public GameObject GameScore;
    public Cube_Controller CubeScript;
    public TicketDragHandler MouseScript;
    public GameObject ChallengePanel;
    public GameObject ChallengeRestartButton;
    public GameObject SimpleRestartButton;
    public GameObject RewardPanel;

    public string privacyPolicyLink;
    public bool Paused;
    public bool isSpeedIncreased;

    /// <summary>
    /// Static, so it keeps counting game overs across scene reloads. GameOver uses it to pace ads
    /// and rating prompts.
    /// </summary>
    public static int counter;
    public static bool RewardPanelCheck;
    public static bool ChallengeRestart = false;
    public static bool isRestart;
    public AudioSource Source;
    // Use this for initialization
    void Start()
    {
        // Undoes the zero time scale that SetTimeScale may have left before the reload.
        Time.timeScale = 1;
        isSpeedIncreased = false;
        Source = GetComponent<AudioSource>();
        Curving.SetActive(false);
        gameManager = FindObjectOfType<GameManager>();
        MouseScript = FindObjectOfType<TicketDragHandler>();
        CubeScript = FindObjectOfType<Cube_Controller>();
        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.SetCanvas(gameObject);
        }

        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.ShowBanner();
        }
    }

    // Update is called once per frame
    void Update()
    {
        Score.text = string.Empty + gameManager.scoreValue.ToString();
        // Update repeats these steps every frame while a flag stays set, so several setTrue
        // coroutines can start before the first one clears it.
        if (ChallengeRestart == true)
        {
            MenuPanel.SetActive(false);
            ChallengePanel.SetActive(true);
            StartCoroutine(setTrue());
        }
        if (isRestart == true)
        {
            Debug.Log("Restart");
            Debug.Log(PlayerPrefs.GetInt("chID"));
            MenuPanel.SetActive(false);
            CubeScript.Trail.SetActive(true);
            CubeScript.SetAnimatorTrue();
            MouseScript.MouseDrag = true;
            // 45 is the running speed used by every start path, and 0 stops play.
            gameManager.speed = 45;
            Curving.SetActive(true);
            isSpeedIncreased = true;
            StartCoroutine(setTrue());
        }
        if (RewardPanelCheck == true)
        {
            GameOverPanel.SetActive(false);
            CubeScript.Trail.SetActive(false);
            MenuPanel.SetActive(false);
            RewardPanel.SetActive(true);
            Paused = false;
            gameManager.speed = 0;
            StartCoroutine(setTrue());
        }
    }

    public void ShowPrivacyPolicy()
    {
        Application.OpenURL(privacyPolicyLink.Trim());
    }

    public void RemoveAds()
    {
        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.OnItemPurchased += AdsManager_Instance_OnItemPurchased;
            AdsManager.Instance.PurchaseProduct("remove_ads");
        }

    }

    void AdsManager_Instance_OnItemPurchased(bool _result, string _productID)
    {
        bool isAdRemoved = PlayerPrefs.GetString("RemoveAds").Equals("true");
        // The handler removes itself, so each purchase attempt runs it once.
        AdsManager.Instance.OnItemPurchased -= AdsManager_Instance_OnItemPurchased;

    }
    public void GameOver()
    {
        gameManager.speed = 0;
        GameOverPanel.SetActive(true);
        CubeScript.Trail.SetActive(false);
        MenuPanel.SetActive(false);
        Paused = true;
        counter++;

        // Challenge IDs 1 to 10 show the challenge restart button. The stored ID is then reset to
        // 0, so a later game over shows the simple restart button.
        if (PlayerPrefs.GetInt("chID") == 1 || PlayerPrefs.GetInt("chID") == 2 || PlayerPrefs.GetInt("chID") == 3 || PlayerPrefs.GetInt("chID") == 4 || PlayerPrefs.GetInt("chID") == 5 || PlayerPrefs.GetInt("chID") == 6 || PlayerPrefs.GetInt("chID") == 7 || PlayerPrefs.GetInt("chID") == 8 || PlayerPrefs.GetInt("chID") == 9 || PlayerPrefs.GetInt("chID") == 10)
        {
            ChallengeRestartButton.SetActive(true);
            SimpleRestartButton.SetActive(false);
            PlayerPrefs.SetInt("chID", 0);

        }
        else
        {
            ChallengeRestartButton.SetActive(false);
            SimpleRestartButton.SetActive(true);

        }

        if (AdsManager.Instance != null)
        {
            // Trace: counter 3, 6 and 9 call OnGameFail, while counter 2 and 10 show the rating
            // prompt.
            if (counter % 3 == 0)
            {
                AdsManager.Instance.OnGameFail();
            }
            if (counter == 2)
            {
                AdsManager.Instance.ShowRateUsPopUp();
            }
            if (counter == 10)
            {
                AdsManager.Instance.ShowRateUsPopUp();
            }
        }
        // Time freezes only after 5.5 seconds of scaled time, so the game-over panel and its
        // effects can play first.
        Invoke("SetTimeScale", 5.5f);

    }
    public void SetTimeScale()
    {
        Time.timeScale = 0;
    }

    public void Challengerestart()
    {
        // This flag survives the reload, and the new scene's Update then opens the challenge
        // panel.
        ChallengeRestart = true;
        isSpeedIncreased = true;
        Application.LoadLevel(Application.loadedLevel);

    }

    public void Restart()
    {
        isRestart = true;
        // LoadLevel takes effect at the end of the frame, so the lines after it still act on the
        // current scene's objects.
        Application.LoadLevel(Application.loadedLevel);
        GameOverPanel.SetActive(false);
        CubeScript.Trail.SetActive(true);
        Curving.SetActive(true);
        Paused = false;
        gameManager.speed = 45;
    }
    /// <summary>
    /// Reloads without setting any static flag, so the new scene stays on the menu.
    /// </summary>
    public void Home()
    {
        Application.LoadLevel(Application.loadedLevel);
        GameOverPanel.SetActive(false);
        CubeScript.Trail.SetActive(true);
        Paused = false;
        gameManager.speed = 45;

    }

    public void RewardsPanel()
    {
        // Set before reloading so the new scene's Update hides the game-over and menu panels and
        // shows the reward panel at speed 0.
        RewardPanelCheck = true;
        Application.LoadLevel(Application.loadedLevel);
        GameOverPanel.SetActive(false);
        CubeScript.Trail.SetActive(true);
        MenuPanel.SetActive(false);
        RewardPanel.SetActive(true);
        Paused = false;
        gameManager.speed = 0;


    }

    /// <summary>
    /// Runs the same steps Update applies for isRestart, without the setTrue coroutine.
    /// </summary>
    public void nextFromMainMenu()
    {
        MenuPanel.SetActive(false);
        CubeScript.Trail.SetActive(true);
        CubeScript.SetAnimatorTrue();
        MouseScript.MouseDrag = true;
        Curving.SetActive(true);
        gameManager.speed = 45;
        isSpeedIncreased = true;

    }

    public void Mute()
    {
        // Besides disabling both sources, this pauses the global AudioListener and sets its volume
        // to 0. UnMute restores volume 1.
        Source.enabled = false;
        CubeScript.audioSource.enabled = false;
        AudioListener.pause = true;
        AudioListener.volume = 0;
    }
    public void UnMute()
    {
        Source.enabled = true;
        CubeScript.audioSource.enabled = true;
        AudioListener.pause = false;
        AudioListener.volume = 1;
    }
    public void FaceBookLink()
    {
        Application.OpenURL("https://m.facebook.com/PelriRexEntertainment");
    }

    IEnumerator setTrue()
    {
        // The wait keeps the flags set for several Update passes. After it, the score is shown and
        // all three flags are cleared.
        yield return new WaitForSeconds(0.2f);
        GameScore.SetActive(true);
        isRestart = false;
        RewardPanelCheck = false;
        ChallengeRestart = false;
    }
}
