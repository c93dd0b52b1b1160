/*
 * Main menu controller: on start it applies the saved music and sound volumes to the audio mixer,
 * shows the best distance and calls for an ad. Buttons pass action strings to OnClick. The garage
 * action sets Loading.scene before enabling the loading screen, because enabling that screen
 * starts the load. A rewarded video that completes adds 500 coins; either of its other two
 * callbacks shows the video-not-available screen.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class MainMenu : MonoBehaviour
{

    public enum EVolumeType
    {
        Master,
        Music,
        SFX
    }

    public AudioMixer audioMixer;





    public GameObject SettingScreen;
    public GameObject LoadingScreen;
    public GameObject notEnoughCoinsScreen;
    public GameObject congratsScreen;
    public GameObject videoNotAvailScreen;
    public GameObject shopScreen;

    float musicVolume;
    float soundVolume;
   public  Text txtDistance;
	// Use this for initialization
    public static bool splashShown=false;
    void Start ()
    {
      

        // Volumes default to 0 when never saved; Settings.Save writes these same keys.
        musicVolume = PlayerPrefs.GetFloat("musicVolume",0);
        soundVolume = PlayerPrefs.GetFloat("soundVolume",0);
        SetVolumeByType(EVolumeType.Music, musicVolume);
        SetVolumeByType(EVolumeType.SFX, soundVolume);

        // The "##.0" format drops a leading zero: 0 shows as ".0m" and 12.34 as "12.3m".
        txtDistance.text = PlayerPrefs.GetFloat("MAX_DISTANCE", 0).ToString("##.0") + "m";

        AdsManager.Instance.ShowAdmobAd();
      
	}
    /// <summary>
    /// The banner is hidden whenever this menu object is disabled.
    /// </summary>
    void OnDisable()
    {
        AdsManager.Instance.HideBanner();
    }
    public void SetVolumeByType(EVolumeType volumeType, float value)
    {
        // The parameter name comes from the enum name, so Music becomes "MusicVolume", and the
        // mixer looks up exposed parameters by that exact name.
        audioMixer.SetFloat(volumeType + "Volume", value);
    }
    // Update is called once per frame
    void Update ()
    {
	    // On Android the back button also reports as Escape, so it quits through the EXIT action.
	    if(Input.GetKeyUp(KeyCode.Escape))
        {
            OnClick("EXIT");
        }
	}

    public void OnClick(string action)
    {
        switch(action)
        {
            case "SETTING":
                SettingScreen.SetActive(true);
            break;
            case "RATE":
                AdsManager.Instance.Rate();
            break;
            case "LEADERBOARD":
              // The best distance is truncated to a whole number for the score, the report result
              // is ignored, and the leaderboard UI opens without waiting for it.
              Social.ReportScore((long)PlayerPrefs.GetFloat("MAX_DISTANCE", 0), GPGSIds.leaderboard_leaderboard_1, success => { });
              Social.ShowLeaderboardUI();
              break;
            case "GARAGE":
              Loading.scene = "Garage";
              LoadingScreen.SetActive(true);
              break;
		    case "EXIT":
                Application.Quit();
		    break;
            // Back closes every popup screen at once, whichever one is open.
            case "Back":
                this.notEnoughCoinsScreen.SetActive(false);
                this.congratsScreen.SetActive(false);
                this.videoNotAvailScreen.SetActive(false);
                this.shopScreen.SetActive(false);
            break;
            case "WatchVideo":
                 this.WatchVideoCash();
            break;
            case "SHOP":
            this.shopScreen.SetActive(true);
            break;

        }
    }

    void WatchVideoCash()
    {
        // With no rewarded ad ready, the video-not-available screen is shown instead.
        if(AdsManager.Instance.IsRewardedRady())
             AdsManager.Instance.ShowAdRewardedVideo(complete, failed, failed);
        else
            videoNotAvailScreen.SetActive(true);
        
    }
    void complete()
    {
        // The 500 coins are added to the saved total, then the on-screen coin count is refreshed
        // to match.
        PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins",0)+500);
        CoinsDisplay.instance.CoinsUpdate();
        congratsScreen.SetActive(true);
    }
    void failed()
    {
        videoNotAvailScreen.SetActive(true);
    }
}
