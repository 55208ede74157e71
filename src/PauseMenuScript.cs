using UnityEngine;

/// <summary>
/// Pause dialog: the game counts as paused while it is shown, so the time limit holds.
/// </summary>
public class PauseMenuScript : MonoBehaviour {

    public static bool isGamePaused;

    void OnEnable()
    {
        isGamePaused = true;
    }

    /// <summary>
    /// Also runs when the scene goes, so the static flag does not outlive the level.
    /// </summary>
    void OnDisable()
    {
        isGamePaused = false;
    }

    public void ResumeButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        gameObject.SetActive(false);
        Time.timeScale = 1;
    }
}
