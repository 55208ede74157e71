/*
 * Handles the level-failed dialog: restart reloads the current scene and home returns to the main
 * menu. Both first restore Time.timeScale to 1, which the gameplay script set to 0 when the dialog
 * opened.
 */
using UnityEngine;

public class GameFailScript : MonoBehaviour {

    public Transform cars;

    public void RestartButtonClicked()
    {
        Time.timeScale = 1;
      
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Application.LoadLevel(Application.loadedLevel);
    }

   
    public void HomeButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        // Shows a Unity Ads video when one is ready, and otherwise the interstitial from
        // GoogleMobileAdsDemoScript.
        if(UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
        else
        {
           FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }
        
        Application.LoadLevel("MainMenu");
	}
}
