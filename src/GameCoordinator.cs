/*
 * Starts a round by zeroing the coin counter and listening for TimeManager's TimesUp event, which
 * it drops again in OnDestroy. When time runs out it turns on the result screen and shows ads from
 * whichever ad component exists at that moment.
 */
using UnityEngine;

public class GameCoordinator : MonoBehaviour {
    public ResultScreen ResultScreenUI;
    public GoogleMobileAdsDemoScript Ads;
	// Use this for initialization
	void Start () {
        TimeManager.TimesUp += LoadInResultScreen;
        CollectableCoinCounter.Instance.ResetCoin();
	}

    void OnDestroy()
    {
        TimeManager.TimesUp -= LoadInResultScreen;
    }

    void LoadInResultScreen()
    {
        if (ResultScreenUI != null)
        {
            ResultScreenUI.TurnOn();
        }
        Ads = GameObject.FindObjectOfType<GoogleMobileAdsDemoScript>();
        if(Ads != null)
        {
            Ads.ShowAds();
        }
    }
}
