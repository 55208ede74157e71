using UnityEngine;

/// <summary>
/// Final stop, shown once the passengers have boarded: the first passenger dropped here completes
/// the level.
/// </summary>
public class FinalPositionScript : MonoBehaviour
{

    public static int PassengerCount;
    private bool isPassengerAtFinalPosition;

	// Use this for initialization
	void Start ()
	{
	    // Static count, so it is reset per scene.
	    PassengerCount = 0;
        isPassengerAtFinalPosition = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
        // One passenger at the final stop is enough to complete the level.
        if (PassengerCount == 1 && !isPassengerAtFinalPosition)
        {
            isPassengerAtFinalPosition = true;
            FindObjectOfType<GameplayScript>().ShowGameComplete();
        }
	}
}
