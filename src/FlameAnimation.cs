/*
 * Shows flame1 to flame4 on a UI Image at 0.03 s intervals, hides the image, then starts the
 * coroutine again, so the flame loops with a 0.15 s cycle. WaitForSeconds uses scaled time, so the
 * flicker stops while Time.timeScale is 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FlameAnimation : MonoBehaviour {

    public Sprite flame1;
    public Sprite flame2;
    public Sprite flame3;
    public Sprite flame4;



    public Image Flame;

    private float time;

	// Use this for initialization
	void Start () {
        time = 0.03f;
        StartCoroutine(Flaming());
	}




    IEnumerator Flaming()
    {

        yield return new WaitForSeconds(time);
        Flame.enabled = true;
        Flame.sprite = flame1;
        yield return new WaitForSeconds(time);
        Flame.sprite = flame2;
        yield return new WaitForSeconds(time);
        Flame.sprite = flame3;
        yield return new WaitForSeconds(time);
        Flame.sprite = flame4;
        yield return new WaitForSeconds(time);
        Flame.enabled = false;
        StartCoroutine(Flaming());
    }



    
}
