/*
 * Runs a ten-level selection screen for the saved mode. Start unlocks as many levels as that
 * mode's totalLevels and preselects the highest one. A level button saves its choice under
 * CurrentLevel plus the mode, then loads bus selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour {

    private GameObject[] locks;
    private int selectedLevel;
    // Use this for initialization
    void Start()
    {
        int CurrentMode = PlayerPrefs.GetInt("SelectedMode");
        Time.timeScale = 1;
      
        locks = new GameObject[10];

        int totalLevels = PlayerPrefs.GetInt("totalLevels" + CurrentMode, 1);
        Debug.Log("Total Levels " + totalLevels);

        // Preselects the highest unlocked level: a totalLevels of 3 gives index 2, saved as level
        // 3.
        selectedLevel = totalLevels - 1;
        


        PlayerPrefs.SetInt("CurrentLevel" + CurrentMode, selectedLevel + 1);
        Debug.Log("Cuurent Mode " + CurrentMode);

        // Expects a Locks object with at least ten children, one lock per level button, and a
        // totalLevels of at most ten.
        GameObject locksParent = GameObject.Find("Locks");
        for (int i = 0; i < 10; i++)
        {
            locks[i] = locksParent.transform.GetChild(i).gameObject;


        }
        for (int i = 0; i < 10; i++)
        {
            locks[i].SetActive(true);

        }

        // All locks are shown first, then the first totalLevels are hidden, so with 3 only levels
        // 1 to 3 are open.
        for (int i = 0; i < totalLevels; i++)
        {
            locks[i].SetActive(false);

        }

    }



    /// <summary>
    /// level is the zero-based button index and is stored one-based.
    /// </summary>
    public void LevelButtonClicked(int level)
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        int CurrentMode = PlayerPrefs.GetInt("SelectedMode");
        PlayerPrefs.SetInt("CurrentLevel" + CurrentMode, level + 1);
        GameObject.Find("Loading").GetComponent<Image>().enabled = true;
        Application.LoadLevel("BusSelection");

    }
    public void SelectButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BackButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();


        Application.LoadLevel("MainMenu");
    }



}
