/*
 * Dialog that offers a resume after a crash or after running out of fuel. The static dialog field
 * must be set before the object is enabled, because OnEnable reads it to pick the message and the
 * final screen. The dialog counts down five seconds. If no rewarded ad is ready, the timer runs
 * out, or the player closes it, it opens the crash or fuel-over screen and disables itself. If the
 * video plays to the end, GameManager respawns or refuels the car.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ResumeGame : MonoBehaviour
{
	public Text txtTimer;
	public Text txtMsg;


	public float timer;
	
	public enum DialogType
	{
		CRASH,FUELOVER
	}
	public static DialogType dialog;
	
	/// <summary>
	/// Cleared to stop the countdown once an outcome has been chosen or an ad has started.
	/// </summary>
	bool isActive = true;

	public GameObject crashUI,fuelOver;




	// Use this for initialization
	void Start () 
	{
	}

    void  OnEnable()
    {
        isActive = true;
		// Reset on every enable, so a reused dialog starts a fresh five-second count.
		timer = 5;
		if(dialog == DialogType.CRASH)
		{
            txtMsg.text = "OOPs!\n\t\t<color=red>toto CRASHED</color>\n\t\t\t<color=green>Watch Vedio to resume</color>";
		}
		else if(dialog == DialogType.FUELOVER)
		{
			txtMsg.text = "OOPs!\n\t\t<color=red>Out of Fuel</color>\n\t\t\t<color=green>Watch Vedio to resume</color>";
		}
        
        
        // With no ready ad the offer is skipped: the final screen opens and the dialog disables
        // itself within this same OnEnable.
        if(!AdsManager.Instance.IsRewardedRady())
        {
            if(dialog == DialogType.CRASH)
            {
                crashUI.SetActive(true);
            }
            else if(dialog == DialogType.FUELOVER)
            {
                fuelOver.SetActive(true);
            }

            gameObject.SetActive(false);
        }

    }
	// Update is called once per frame
	void Update () 
	{
        if(!isActive)
            return;
		timer -= Time.deltaTime;
		// The "00" format rounds, so 4.6 seconds left shows "00:05" and 0.4 shows "00:00" before
		// the timer ends.
		txtTimer.text = "00:"+timer.ToString("00");
		if(timer<=0)
		{
			if(dialog == DialogType.CRASH)
			{
				crashUI.SetActive(true);
			}
			else if(dialog == DialogType.FUELOVER)
			{
				fuelOver.SetActive(true);
			}
			gameObject.SetActive(false);
			isActive = false;
		}
	}

	public void OnClick(string action)
	{
		switch(action)
		{
		// CASH and GOLD behave the same: each stops the countdown and shows a rewarded video with
		// the same three handlers.
		case "CASH":
			isActive = false;
            // The first callback grants the resume; the second and third both open the final
            // screen.
            AdsManager.Instance.ShowAdRewardedVideo(()=>
                                                    {
                HandelSuccess();},
                                                    ()=>
                {
                HandelFailed();},

                                                    ()=>                                
                {
                HandelSkiped();}
            );

			break;
		case "GOLD":
			// Like CASH, this stops the countdown so it cannot close the dialog while the ad
			// plays.
			isActive = false;
			 AdsManager.Instance.ShowAdRewardedVideo(()=>
                                                    {
                HandelSuccess();},
                                                    ()=>{
                HandelFailed();},

                                                    
                                                    ()=>
                                                    {
                HandelSkiped();}
            );
			
			break;
		case "CLOSE":

			// Closing declines the offer and opens the final screen right away.
			if(dialog == DialogType.CRASH)
			{
				crashUI.SetActive(true);
			}
			else if(dialog == DialogType.FUELOVER)
			{
				fuelOver.SetActive(true);
			}
			this.gameObject.SetActive(false);
			break;
		}
	}

	void HandelSuccess ()
	{
		
		if(dialog == DialogType.CRASH)
		{
			// A crash is undone by respawning and running out of fuel by refueling; either way the
			// dialog then closes.
			GameManager.Instance.ReSpawn();
		}
		else if(dialog == DialogType.FUELOVER)
		{
			GameManager.Instance.Refuel();
			
		}
		gameObject.SetActive(false);
	}

	void HandelFailed ()
	{
		if(dialog == DialogType.CRASH)
		{
			crashUI.SetActive(true);
		}
		else if(dialog == DialogType.FUELOVER)
		{
			
			fuelOver.SetActive(true);
		}
		gameObject.SetActive(false);
	}
    /// <summary>
    /// Does the same as HandelFailed, as the handler for the third ad callback.
    /// </summary>
    void HandelSkiped ()
    {
        if(dialog == DialogType.CRASH)
        {
            crashUI.SetActive(true);
        }
        else if(dialog == DialogType.FUELOVER)
        {

            fuelOver.SetActive(true);
        }
        gameObject.SetActive(false);
    }

}
