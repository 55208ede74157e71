/*
 * Counts each passenger-tagged collider entering this trigger in
 * ParkingPositionScript.PassengerCount, then deactivates it so it counts once.
 */
using UnityEngine;

public class PassengerEndPosition : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
	    
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("passengers"))
        {
            ParkingPositionScript.PassengerCount++;

            other.gameObject.SetActive(false);
        }
    }
}
