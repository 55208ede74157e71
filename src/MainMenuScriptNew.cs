/*
 * Runs the main menu. It sets up ads, decides whether to show the rate prompt, and switches
 * between the menu buttons, the rate dialog and the exit dialog, hiding the menu buttons while a
 * dialog is open. A Chartboost interstitial is cached in Awake and shown one second after Start.
 * The Escape key and the quit button both open the exit dialog, which first shows an ad.
 */
using UnityEngine;

public class MainMenuScriptNew : MonoBehaviour
{

    public GameObject MainMenuButtons;
    public GameObject RateUsDialog;
    public GameObject ExitDialog;



	// Use this for initialization
    
    void Awake()
    {
        // Caching in Awake, before Start, lets the interstitial load before ShowChartboostAd runs.
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.MainMenu);
    }

    void Start()
    {

        Time.timeScale = 1;
        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);

        RateUsDialog.SetActive(false);
        ExitDialog.SetActive(false);
        MainMenuButtons.SetActive(true);

        // ShowRateDialog counts menu visits starting at 1. With no rating recorded, the prompt
        // opens when the count is a multiple of 3, so on the third, sixth and ninth visit.
        int UserRateCount = PlayerPrefs.GetInt("ShowRateDialog", 1);
        int AlreadyRated = PlayerPrefs.GetInt("AlreadyRated");


        if (AlreadyRated == 0 && UserRateCount % 3 == 0)
        {
            ShowRateDialog();

        }
        // Counted on every visit, whether or not the prompt was shown.
        UserRateCount++;
        PlayerPrefs.SetInt("ShowRateDialog", UserRateCount);

        Invoke("ShowChartboostAd", 1.0f);
    }

    void ShowChartboostAd()
    {

        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.MainMenu);


        // Logs whether the SDK is initialized and whether an interstitial is still cached for this
        // location after the show call.
        Debug.Log("Initialized in main menu = " + ChartboostSDK.Chartboost.isInitialized());
        Debug.Log("Has interstitial main menu = " + ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.MainMenu));
    }

    public void PlayButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Application.LoadLevel("ModeSelection");

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowExitDialog();
        }

    }

    public void ShowRateDialog()
    {
        RateUsDialog.SetActive(true);
        MainMenuButtons.SetActive(false);
    }

    public void LikeButtonClicked()
    {
        // Saving 1 here stops the rate prompt from opening again.
        PlayerPrefs.SetInt("AlreadyRated", 1);
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        RateUsDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
        Application.OpenURL("market://details?id=com.normevel.furious.kids.monster.truck");
    }

    public void LaterButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        RateUsDialog.SetActive(false);
        MainMenuButtons.SetActive(true);

    }

    public void ShowExitDialog()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        // Shows a Unity Ads video when one is ready, and otherwise the GoogleMobileAdsDemoScript
        // interstitial, which then has to exist in the scene.
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
        } else
        {
           FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }



        MainMenuButtons.SetActive(false);
        ExitDialog.SetActive(true);
    }
    
    public void YesButtonClicked ()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Application.Quit();

    }
    
    public void NoButtonClicked ()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        MainMenuButtons.SetActive(true);
        ExitDialog.SetActive(false);

    }
    
    public void QuitButtonClicked ()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        ShowExitDialog();

    }

    public void MoreAppsButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Application.OpenURL("market://search?q=pub:Torritra Games Studio");
    }

}
