/*
 * Runs a level's countdown and its ending. Start freezes time and hides the driving buttons until
 * ObjectiveDialogScript sets isGameStarted; Update then counts LevelTime down and calls
 * ShowGameOver at zero. Either ending passes the isGameEnded guard only once, shows a cover,
 * requests an interstitial 1.5 s later, opens its dialog 1.5 s after that and freezes time again.
 * Completion also records the rival mission, adds the cash reward and unlocks the next level in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayScript : MonoBehaviour {

    public GameObject gameCompleteCover, gameOverCover;
    public GameObject[] GameButtons;
    /// <summary>
    /// Static so ObjectiveDialogScript can start the timer, and reset in Start because static
    /// values survive scene reloads.
    /// </summary>
    public static bool isGameStarted;
    /// <summary>
    /// Set by either ending; once it is true, a timeout can no longer trigger ShowGameOver.
    /// </summary>
    public static bool isGameComplete;
    public Text TimeText;
    public float LevelTime;
    private float currentTime;

    public GameObject GameCompleteDialog;
    public GameObject GameFailDialog;

    public Text RewardText;
    public GameObject pausedialouge;
  

    public GameObject nitrobutton;
    public GameObject resetbutton;
    public AudioSource nitrobuttonsound;

    public GameObject Controls;
    private int selectedmode;

    public static int mycash;


    public void HideControls()
    {
        Controls.SetActive(false);
    }

    public void ShowControls()
    {
        Controls.SetActive(true);
    }

    // Use this for initialization


    private void Awake()
    {
    }


    /// <summary>
    /// Guards both endings, so only the first of failure or completion runs its sequence.
    /// </summary>
    private bool isGameEnded;
	void Start () {
        isGameEnded = false;
        isGameStarted = false;
        isGameComplete = false;
        HideGameButtons();

        selectedmode = PlayerPrefs.GetInt("SelectedMode", 0);

        // Mode 1 runs without the FollowAI object, and the null check lets scenes that have none
        // load.
        if (selectedmode == 1 && FindObjectOfType<FollowAI>())
        {

            FindObjectOfType<FollowAI>().transform.gameObject.SetActive(false);
        }

        currentTime = LevelTime;
        // Time stays frozen until OkButtonClicked on the objective dialog sets it back to 1.
        Time.timeScale = 0;
	}


    public void HideGameButtons()
    {
        foreach (GameObject btn in GameButtons)
        {
            btn.SetActive(false);
        }
    }


    public void ShowGameButtons()
    {
        foreach (GameObject btn in GameButtons)
        {
            btn.SetActive(true);
        }

        // Controls defaults to 2. Entries 0 and 1 are shown for 2, entry 2 alone for 1, and none
        // of the three for 3. Any other value leaves every button from the loop active, and
        // GameButtons needs at least three entries.
        int controltype = PlayerPrefs.GetInt("Controls", 2);

        if (controltype == 2)
        {
            GameButtons[0].SetActive(true);
            GameButtons[1].SetActive(true);
            GameButtons[2].SetActive(false);
        }

        if (controltype == 1)
        {
            GameButtons[2].SetActive(true);
            GameButtons[0].SetActive(false);
            GameButtons[1].SetActive(false);
        }
        if(controltype==3)
        {
            GameButtons[0].SetActive(false);
            GameButtons[1].SetActive(false);
            GameButtons[2].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The countdown pauses with the pause menu. Because it only runs while above zero, the
        // last step can leave currentTime slightly negative.
        if (isGameStarted && currentTime > 0 && !PauseMenuScript.isGamePaused)
        {
            currentTime -= Time.deltaTime;
            TimeText.text = ToMinuteSeconds(currentTime);
        }
        else if (isGameStarted && !isGameComplete && currentTime <= 0 && !PauseMenuScript.isGamePaused)
        {
            ShowGameOver();
        }
    }




    public void ShowGameOver()
    {
        if (!isGameEnded)
        {
            gameOverCover.SetActive(true);
            // Invoke runs on scaled time, which is 1 during play, so the ad follows after 1.5 s
            // and the dialog 1.5 s later.
            Invoke("ShowAdd1", 1.5f);
            isGameEnded = true;
        }
    }
   private void ShowAdd1()
   {
       FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
       Invoke("ShowDialogue1", 1.5f);
   }


   private void ShowDialogue1()
   {
       gameOverCover.SetActive(false);
        GameFailDialog.SetActive(true);
        isGameComplete = true;

        GameObject.Find("GPSound").GetComponent<AudioSource>().Stop();
        GameObject.Find("LevelFailsound").GetComponent<AudioSource>().Play();

        // Freezes the game behind the fail dialog; GameFailScript restores the time scale.
        Time.timeScale = 0;
   }


    public void ShowGameComplete()
    {

        if (!isGameEnded)
        {
            gameCompleteCover.SetActive(true);
            Debug.Log("Call To Game Complete :::");

            // Per-mode key, for example totalLevels2 for mode 2, holding the count of unlocked
            // levels with a default of 1.
            int totalLevels = PlayerPrefs.GetInt("totalLevels" + selectedmode, 1);
            int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);

            int rival = PlayerPrefs.GetInt("RivalCar");
            // Marks the chosen rival's mission (1 to 5) with the value 2; any other rival value
            // writes nothing.
            if (rival == 1)
            {
                PlayerPrefs.SetInt("RivalMission1", 2);


            }
            if (rival == 2)
            {
                PlayerPrefs.SetInt("RivalMission2", 2);


            }
            if (rival == 3)
            {
                PlayerPrefs.SetInt("RivalMission3", 2);


            }
            if (rival == 4)
            {
                PlayerPrefs.SetInt("RivalMission4", 2);


            }
            if (rival == 5)
            {
                PlayerPrefs.SetInt("RivalMission5", 2);


            }



            int userCash = PlayerPrefs.GetInt("UserCash");
            mycash = PlayerPrefs.GetInt("mycash");



            // Mode 3 from level 6 on pays a flat 500, and every other case pays 1000 per level, so
            // level 3 adds 3000.
            if (currentLevel >= 6 && selectedmode == 3)
            {
                userCash += 500;

                RewardText.text = "500";
            }
            else
            {
                userCash += 1000 * currentLevel;
                RewardText.text = (1000 * currentLevel).ToString();
            }



            PlayerPrefs.SetInt("UserCash", userCash);

            // Unlocks the next level only when the finished level is the highest unlocked: with 4
            // unlocked, finishing level 4 stores 5, while finishing level 2 changes nothing.
            if (currentLevel == totalLevels)
            {
                totalLevels++;
                PlayerPrefs.SetInt("totalLevels" + selectedmode, totalLevels);
            }
            isGameComplete = true;
        

            // Hidden now so the driving buttons are gone during the cover and ad sequence.
            HideGameButtons();

        
            GameObject.Find("GPSound").GetComponent<AudioSource>().Stop();
        GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().Play();

            Invoke("ShowAdd2", 1.5f);
            isGameEnded = true;
        }
    }

    private void ShowAdd2()
    {

        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        Invoke("ShowDialgue2", 1.5f);

    }
    private void ShowDialgue2()
    {
     
        gameCompleteCover.SetActive(false);
        GameCompleteDialog.SetActive(true);
        Time.timeScale = 0;
    }



    /// <summary>
    /// Truncates to whole minutes and seconds and pads seconds below 10: 125.7 gives "2 : 05", and
    /// a leftover -0.01 gives "0 : 00".
    /// </summary>
    private string ToMinuteSeconds(float time)
    {
        int minutes = (int)(time / 60);
        int seconds = (int)(time % 60);

        if (seconds < 10)
        {
            return minutes + " : 0" + seconds;
        }
        else
        {
            return minutes + " : " + seconds;
        }
    }

    /// <summary>
    /// Freezes time before the pause dialog opens, and first shows a Unity Ads video when one is
    /// ready.
    /// </summary>
    public void pausebuttonclicked()
    {
        Time.timeScale = 0;

        if(UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
        pausedialouge.SetActive(true);
    }



    /// <summary>
    /// Press and release pair: pressing starts nitro on the first VehicleNitro found and plays its
    /// sound, and releasing stops both.
    /// </summary>
    public void NitroButtonClickedDown()
    {
        FindObjectOfType<VehicleNitro>().NitroButtonClickedDown1();
        nitrobuttonsound.Play();
    }
    public void NitroButtonClickedUp()
    {
        FindObjectOfType<VehicleNitro>().NitroButtonClickedUp1();
        nitrobuttonsound.Stop();
    }
}
