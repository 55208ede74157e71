// Stand-in for the scene's Google Mobile Ads script (GoogleMobileAdsDemoScript), an ad service that
// cannot be had here: showing its interstitial prints a line.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void ShowInterstitial()
    {
        Debug.Log("[ad] Google interstitial shown");
    }
}
