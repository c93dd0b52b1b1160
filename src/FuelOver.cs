/*
 * Fuel-out result panel, the same as the crash panel except for its ad call: it shows and saves
 * the run's coins and best distance, freezes time, and shows a banner that is hidden again on
 * disable.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelOver : MonoBehaviour {

    public Text txtCoins;
    public Text txtDistance;

    void Start()
    {

    }

    void OnEnable()
    {
        this.txtCoins.text = GameManager.Instance.totlaCoins.ToString();
        this.txtDistance.text = GameManager.Instance.totlaDistance.ToString("##.0") + "m";

        if (PlayerPrefs.GetFloat("MAX_DISTANCE", 0) < GameManager.Instance.totlaDistance)
        {
            PlayerPrefs.SetFloat("MAX_DISTANCE", GameManager.Instance.totlaDistance);
            PlayerPrefs.Save();
        }

        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 0) + GameManager.Instance.totlaCoins);
        PlayerPrefs.Save();

        // Time stays frozen until something sets timeScale back, as CarScript.Refuel does.
        Time.timeScale = 0;
        AdsManager.Instance.ShowAdmobAd();
        AdsManager.Instance.ShowBanner();
    }

    void OnDisable()
    {
        AdsManager.Instance.HideBanner();
    }
}
