/*
 * On start, looks up the scene object named Levels and reads the saved CurrentLevel, which
 * defaults to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManagerScript : MonoBehaviour {

	private GameObject LevelParent;
	public Text LevelText;
    
	// Use this for initialization
	void Start () {
		LevelParent = GameObject.Find("Levels");
		int myLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
	}
}
