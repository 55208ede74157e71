/*
 * Counts each passenger-tagged collider entering this trigger in
 * FinalPositionScript.PassengerCount, then deactivates it so it counts once.
 */
using UnityEngine;

public class PassengerEndPositionFinalPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("passengers"))
        {
            FinalPositionScript.PassengerCount++;

            other.gameObject.SetActive(false);
        }
    }
}
