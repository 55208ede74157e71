/*
 * Level buttons on a scrolling screen save the chosen level, one-based and without a mode suffix,
 * under CurrentLevel. They then show the loading image and open environment selection; Start only
 * restores normal time.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScriptScroll : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
        Time.timeScale = 1;
		int totalLevels = PlayerPrefs.GetInt("totalLevels", 1);
			
	}
	
    public void LevelButtonClicked (int level)
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        PlayerPrefs.SetInt("CurrentLevel", level + 1);
        GameObject.Find("Loading").GetComponent<Image>().enabled = true;
        Application.LoadLevel("Environment Selection");
    }
    
    public void BackButtonClicked ()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        Application.LoadLevel("MainMenu");
    }

	


}
