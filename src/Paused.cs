/*
 * While the pause screen is enabled, it asks the ad manager to show an ad and a banner; the banner
 * is hidden again when the screen is disabled.
 */
using UnityEngine;

public class Paused:MonoBehaviour
{

    void OnEnable()
    {
        AdsManager.Instance.ShowHeyzapAd();
        AdsManager.Instance.ShowBanner();
    }
    void OnDisable()
    {
        AdsManager.Instance.HideBanner();
    }



}
