/*
 * Handles the buttons on the level-complete dialog and saves progress before leaving the scene.
 * Both handlers re-read the mode and the level counters from PlayerPrefs. They increment
 * CurrentLevel in mode 3 or CurrentLevel_M2 in mode 2, and set Time.timeScale back to 1, because
 * the dialog is shown with time frozen.
 */
using UnityEngine;

public class GameCompleteScript : MonoBehaviour {

    private int currentLevel;
   
    private int currentLevel_M2;
	private int currentMode;
    private int myLevel;
	// Use this for initialization
	void OnStart () {
	  
	}


    public void NextButtonClicked()
    {
       
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Time.timeScale = 1 ;
		currentMode = PlayerPrefs.GetInt("SelectedMode");
        currentLevel = PlayerPrefs.GetInt("CurrentLevel" , 1);
        currentLevel_M2 = PlayerPrefs.GetInt("CurrentLevel_M2", 1);

		if (currentMode == 3) {
			currentLevel ++;
			PlayerPrefs.SetInt("CurrentLevel" , currentLevel);
		}

        if (currentMode == 2)
        {
            currentLevel_M2++;
            PlayerPrefs.SetInt("CurrentLevel_M2", currentLevel_M2);
        }

		// Mode 3 progress lives in CurrentLevel, and the next race goes through rival selection
		// instead of a level scene.
		if (currentMode == 3) {
			Application.LoadLevel("RivalSelection");
		}



        else if (currentLevel_M2 <= 11 && currentMode == 2)

        {
      
            // Mode 2 wraps after level 10: a stored 10 becomes 11 here, is reset to 1 and Level1
            // loads, while a stored 4 becomes 5 and loads Level5. A stored value above 10 loads no
            // scene.
            if (currentLevel_M2 == 11)
            {
                Debug.Log("Level 10NEXTBT");
                currentLevel_M2 = 1;
                PlayerPrefs.SetInt("CurrentLevel_M2", 1);
            }
            Application.LoadLevel("Level" + currentLevel_M2);
        }
      

      
       
        

	}

    
    public void HomeButtonClicked()
    {
        currentMode = PlayerPrefs.GetInt("SelectedMode");
        currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
        currentLevel_M2 = PlayerPrefs.GetInt("CurrentLevel_M2", 1);

        if (currentMode == 3)
        {
            currentLevel++;
            PlayerPrefs.SetInt("CurrentLevel", currentLevel);
        }
      
        if(currentMode == 2)
        {
            currentLevel_M2++;
            PlayerPrefs.SetInt("CurrentLevel_M2", currentLevel_M2);
        }
        // Applies the same wrap as NextButtonClicked by saving 1 once the counter reaches 11, but
        // this check runs whatever the selected mode is.
        if (currentLevel_M2 == 11 )
        {
            Debug.Log("Level 10 HOME");
               PlayerPrefs.SetInt("CurrentLevel_M2", 1);
        }
 
     

        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        // The interstitial is requested before the scene change, so this scene needs a
        // GoogleMobileAdsDemoScript.
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        Application.LoadLevel("MainMenu");
    }


	
}
