/*
 * Flashes two lens flares in turn. The blue flare blinks twice at 0.1 s on and off and then rests
 * 0.2 s, then the red flare does the same. Each coroutine starts the other, so the one-second
 * pattern repeats for as long as the object runs.
 */
using UnityEngine;
using System.Collections;

public class LensFlayerHandlerScript : MonoBehaviour {

    public LensFlare car1BL;
    public LensFlare car1RL;



    // Use this for initialization
    void Start () {

        StartCoroutine(blueLight());
	
	}
	



    IEnumerator blueLight()
    {
        car1BL.enabled = true;
        yield return new WaitForSeconds(0.1f);

        car1BL.enabled = false;
        yield return new WaitForSeconds(0.1f);

        car1BL.enabled = true;
        yield return new WaitForSeconds(0.1f);
        car1BL.enabled = false;
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(redLight());
    }




    IEnumerator redLight()
    {
        car1RL.enabled = true;
        yield return new WaitForSeconds(0.1f);

        car1RL.enabled = false;
        yield return new WaitForSeconds(0.1f);
        car1RL.enabled = true;
        yield return new WaitForSeconds(0.1f);
        car1RL.enabled = false;
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(blueLight());
    }
    
}
