// Stand-in for the EasyGoogleMobileAds plug-in: no ad service is reached. It keeps the prepared
// interstitial's ad unit id and prints a line where an ad would be prepared or shown.
using UnityEngine;

public class EasyGoogleMobileAds {

    private static InterstitialManager interstitialManager = new InterstitialManager();

    public static InterstitialManager GetInterstitialManager()
    {
        return interstitialManager;
    }
}

public class InterstitialManager {

    private string adUnitId;

    public void PrepareInterstitial(string adUnitId)
    {
        this.adUnitId = adUnitId;
        Debug.Log("Interstitial prepared for " + adUnitId);
    }

    public void ShowInterstitial()
    {
        Debug.Log("Interstitial shown for " + adUnitId);
    }
}
