// An ad stand-in for the mobile ads plug-in's script: it shows no ad, and logs and counts each one
// asked for.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
    public int AdsAskedFor;

    public void ShowAds() {
        AdsAskedFor++;
        Debug.Log("Ad asked for (" + AdsAskedFor + ")");
    }
}
