/*
 * Free reward panel: enabling it shows the choice dialog. The CASH and GOLD buttons hide the
 * dialog and request a rewarded video with success, failure and skip callbacks. Each callback
 * writes the alert text and shows the alert. Both successes add to the same stored "coins" total
 * and refresh the coin label.
 */
using UnityEngine;
using UnityEngine.UI;


public class FreeCreadits : MonoBehaviour {

    public GameObject DialogWindow;
    public GameObject AlertWindow;
    public Text TxtTitle;
    public Text TxtMessage;

    void OnEnable()
    {
        DialogWindow.SetActive(true);
        AlertWindow.SetActive(false);
    }

    void OnDisable()
    {
        DialogWindow.SetActive(false);
        AlertWindow.SetActive(false);
    }

    /// <summary>
    /// Action strings other than the three cases are ignored.
    /// </summary>
    public void OnClick(string action)
    {
        switch(action)
        {


            case "CASH":
                DialogWindow.SetActive(false);
                AdsManager.Instance.ShowAdRewardedVideo(HandelCashSuccess, HandelFailed, HandelSkiped);
                break;

            case "GOLD":
                DialogWindow.SetActive(false);
                AdsManager.Instance.ShowAdRewardedVideo(HandelGoldSuccess, HandelFailed, HandelSkiped);
                break;

            case "CLOSE":
                this.gameObject.SetActive(false);
                break;
        }
    }

    void HandelCashSuccess()
    {
        this.TxtMessage.text = "Congratulations!You earned 500 war cash";
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 0) + 500);
        this.AlertWindow.SetActive(true);
        // The refresh goes through the static instance, which CoinsDisplay sets in its Start.
        CoinsDisplay.instance.CoinsUpdate();
        
    }
    void HandelGoldSuccess()
    {
        this.TxtMessage.text = "Congratulations!You earned 300 Gold Coins";
        int coins = PlayerPrefs.GetInt("coins");
        coins += 300;
        PlayerPrefs.SetInt("coins",coins);
        this.AlertWindow.SetActive(true);
        CoinsDisplay.instance.CoinsUpdate();
    }
    void HandelFailed()
    {
        // The failure and skip handlers replace the title; the success handlers change only the
        // message.
        this.TxtTitle.text = "Sorry!";
        this.TxtMessage.text = "failed to load video please try again later";
        this.AlertWindow.SetActive(true); 
    }
    void HandelSkiped()
    {
        this.TxtTitle.text = "Sorry!";
        this.TxtMessage.text = "Video was skipped before reaching the end";
        this.AlertWindow.SetActive(true);
    }
}
