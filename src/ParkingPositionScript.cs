/*
 * Runs a bus-stop trigger zone. While the player stays inside, a fill image grows; when it is
 * full, the buses are snapped into place and frozen, and the parking camera takes over until the
 * door button sends a passenger walking. Once PassengerEndPosition raises PassengerCount to 1,
 * driving resumes, FinalPosition is activated and this zone destroys itself.
 */
using SWS;
using UnityEngine;
using UnityEngine.UI;

public class ParkingPositionScript : MonoBehaviour
{

    private bool isInParkingPosition;
    private bool isReadyTostartParking;
    public Image parkingImage;
    public GameObject MainCamera;
    public GameObject ParkingCamera;

    public GameObject[] Buses;
    public GameObject OpenGateButton;

    /// <summary>
    /// Static so PassengerEndPosition can raise it, and reset in Start because it survives scene
    /// reloads.
    /// </summary>
    public static int PassengerCount;
    private bool isPassengerIsInTheBus;

    public GameObject FinalPosition;
	
	// Use this for initialization
	void Start ()
	{
        GameObject go = GameObject.Find("Cars");
        // Fills the first four Buses slots from the first four children of Cars, so both need at
        // least four entries.
        for (int i = 0; i < 4; i++)
        {
            Buses[i] = go.transform.GetChild(i).gameObject;
        }
	    PassengerCount = 0;
        isPassengerIsInTheBus = false;
        isInParkingPosition = false;
        isReadyTostartParking = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (isInParkingPosition && parkingImage.fillAmount < 1 && !isReadyTostartParking)
	    {
	        // Adding Time.deltaTime fills the image from 0 to 1 in about one second spent inside
	        // the zone.
	        parkingImage.fillAmount += Time.deltaTime;
	    }
        else if (isInParkingPosition && !isReadyTostartParking)
	    {
	        // Runs once, because ActivateParking sets isReadyTostartParking, which blocks both
	        // branches afterward.
	        ActivateParking();
	    }

        if (PassengerCount == 1 && !isPassengerIsInTheBus)
        {
            DriveBusAgain();
        }
	}

    void DriveBusAgain()
    {
        isPassengerIsInTheBus = true;
        MainCamera.SetActive(true);
        ParkingCamera.SetActive(false);
        foreach (GameObject bus in Buses)
        {
            bus.GetComponent<Rigidbody>().isKinematic = false;
        }
        FinalPosition.SetActive(true);

        // Destroying the zone stops Update, so this hand-back runs only once.
        Destroy(this.gameObject);
    }

    void ActivateParking()
    {
        parkingImage.fillAmount = 0;
        isReadyTostartParking = true;

        foreach (GameObject bus in Buses)
        {
            // Takes only the zone's x and z and keeps each bus's own height.
            bus.transform.position = new Vector3(this.transform.position.x, bus.transform.position.y, this.transform.position.z);
            bus.transform.rotation = this.transform.rotation;
            bus.GetComponent<Rigidbody>().isKinematic = true;
        }

        MainCamera.SetActive(false);
        ParkingCamera.SetActive(true);

        OpenGateButton.SetActive(true);
        this.transform.GetChild(0).gameObject.SetActive(false);
        this.transform.FindChild("arrow").gameObject.SetActive(false);
    }

    public void DoorOpenButtonClicked()
    {
        var Characters = this.transform.FindChild("Characters").gameObject;
        Characters.transform.GetChild(0).GetComponent<splineMove>().enabled = true;
        Characters.transform.GetChild(0).GetComponent<Animator>().SetBool("walk", true);

        OpenGateButton.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("Player"))
        {
            isInParkingPosition = true;
            parkingImage.gameObject.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<Collider>().tag.Equals("Player"))
        {
            isInParkingPosition = false;
            // Leaving clears the progress, so the fill must be completed in one stay.
            parkingImage.fillAmount = 0;
            parkingImage.gameObject.SetActive(false);
        }

    }
}
