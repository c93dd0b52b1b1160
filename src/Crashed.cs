/*
 * Crash result panel: each time it is enabled, it shows the run's coins and distance, stores a new
 * best distance, adds the run's coins to the saved total, freezes time and shows ads.
 */
using UnityEngine;
using UnityEngine.UI;

public class Crashed : MonoBehaviour
{

    public Text txtCoins;
    public Text txtDistance;
    
    

    void OnEnable()
    {
        this.txtCoins.text = GameManager.Instance.totlaCoins.ToString();
        // The "##.0" format drops leading zeros, so 123.45 shows as "123.5m" and 0.4 as ".4m".
        this.txtDistance.text = GameManager.Instance.totlaDistance.ToString("##.0") + "m";

        if (PlayerPrefs.GetFloat("MAX_DISTANCE", 0) < GameManager.Instance.totlaDistance)
        {
            PlayerPrefs.SetFloat("MAX_DISTANCE", GameManager.Instance.totlaDistance);
            PlayerPrefs.Save();
        }
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 0) + GameManager.Instance.totlaCoins);
        PlayerPrefs.Save();

        Time.timeScale = 0;
        AdsManager.Instance.ShowUnityAd();
        AdsManager.Instance.ShowBanner();
    }

    void OnDisable()
    {
        AdsManager.Instance.HideBanner();
    }
    
}
