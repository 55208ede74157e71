/*
 * Shows the level objective and starts play. The objective text depends on the saved mode. The OK
 * button unfreezes time, shows the driving buttons and sets GameplayScript.isGameStarted so the
 * countdown begins; outside mode 1 it also tunes the chosen rival car.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveDialogScript : MonoBehaviour {

    public GameObject ObjectiveDialog;
    public GasMotor aicar1;
    public GasMotor aicar2;
    public GasMotor aicar3;
    public GasMotor aicar4;
    public GasMotor aicar5;

    private int selectedmode;

	// Use this for initialization
	void Start () {

        selectedmode = PlayerPrefs.GetInt("SelectedMode", 0);
        // The text is only set when an ObjectiveText object exists, and modes other than 1 and 2
        // keep its current text.
        if (GameObject.Find("ObjectiveText"))
        {
            if (selectedmode == 1)
            {
                GameObject.Find("ObjectiveText").transform.GetComponent<Text>().text = " Go And Enjoy Drive";
            }
            else if (selectedmode == 2)
            {
                GameObject.Find("ObjectiveText").transform.GetComponent<Text>().text = " Complete The Lap withIn Time";
            }
        }
	}


    public void ShowObjectiveDialog()
    {
        Debug.Log("Show");
        ObjectiveDialog.SetActive(true);
        if (GameObject.Find("ObjectiveText"))
        {
            if (selectedmode == 1)
            {
                GameObject.Find("ObjectiveText").transform.GetComponent<Text>().text = " Go And Enjoy Drive";
            }
            else if (selectedmode == 2)
            {
                GameObject.Find("ObjectiveText").transform.GetComponent<Text>().text = " Complete The Lap withIn Time";
            }
        }
    }
    public void HideObjectiveDialog()
    {
        ObjectiveDialog.SetActive(false);
    }

    public void OkButtonClicked()
    {
        Time.timeScale = 1;

        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        FindObjectOfType<GameplayScript>().ShowGameButtons();
        GameplayScript.isGameStarted = true;
        HideObjectiveDialog();


        if (selectedmode == 1)
        {
            // Mode 1 has no time limit, so the timebar object is switched off; it must exist when
            // the mode is 1.
            GameObject.Find("timebar").SetActive(false);
        }
        else
        {
            // RivalCar selects which AI car is tuned. Only that car's field is read, and values
            // outside 1 to 5 tune none.
            int rival = PlayerPrefs.GetInt("RivalCar");

            if (rival == 1)
            {
                // MoveKey replaces the curve's second key with one at time 1. The value rises with
                // the rival number, from 0.5 for rival 1 to 0.8 for rival 5, and the curve needs
                // at least two keys.
                aicar1.inputCurve.MoveKey(1, new Keyframe(1f, 0.5f));
                
                
            }
            if (rival == 2)
            {
                aicar2.inputCurve.MoveKey(1, new Keyframe(1f, 0.52f));
    
            }
            if (rival == 3)
            {
                aicar3.inputCurve.MoveKey(1, new Keyframe(1f, 0.57f));
                
            }
            if (rival == 4)
            {
                aicar4.inputCurve.MoveKey(1, new Keyframe(1f, 0.62f));
            

            }

            if (rival == 5)
            {
                aicar5.inputCurve.MoveKey(1, new Keyframe(1f, 0.8f));
              

            }
        }
    }

  
}
