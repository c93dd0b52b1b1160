using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Upgrade : MonoBehaviour
{

	
	public GameObject insufficientCoins;
    public GameObject LoadingScreen;


	public Button upgradeButton;

	public Text upgradeLabel;
	public Text costLabel;

	public string upgradeKey;

	public int[] upgradeCost;

	private int upgradeIndex;
	private int nextUpgradeCost;

	void Start()
	{
		//We're getting saved data
		upgradeIndex = PlayerPrefs.GetInt(upgradeKey,0);
		// Levels are 0-based and stored, so index 0 shows "1/10" and 9 is the top.
		upgradeLabel.text = (upgradeIndex+1) + "/" + 10;

		
		if(upgradeIndex == 9)
		{
			upgradeButton.interactable = false;
			Destroy(costLabel.gameObject);
			//We stop here if max level or value reached
			return;
		}
		
		
		
		
		//next cost is calculated based on upgrade index == level
		nextUpgradeCost = upgradeCost[upgradeIndex+1];
		
		
		costLabel.text = nextUpgradeCost.ToString() + "$";
	}
	
	public void UpgradePressed()
	{
		
		// With no saved coins this reads 0.
		int coins = PlayerPrefs.GetInt("coins");
		
		if(coins >= nextUpgradeCost)
		{
			//Take from our coins and save it
			coins -= nextUpgradeCost;
			PlayerPrefs.SetInt("coins",coins);
			
			//increment and save upgrade for the selected trait
			upgradeIndex++;
			PlayerPrefs.SetInt(upgradeKey,upgradeIndex);
			
			//VERY IMPORTANT, PLAYER PREF DATAS are saved when called, not when changed
			//same goes for when the script is destroyed for exemple
			PlayerPrefs.Save();
			
		}
		
		//No enought coins
		else
		{
			// Falls through to refresh the labels even when nothing was bought.
			insufficientCoins.SetActive(true);
		}
		
		//Update texts again after pressing button, because buttons aren't updated
		//automatically when data is changed.
		upgradeLabel.text = (upgradeIndex+1) + "/" + 10;
		
		//You're maxed out
		if(upgradeIndex == 9)
		{
			// At level 9 the button is disabled and the cost label is removed.
			upgradeButton.interactable = false;
			
			//We destroy the cost label because we're maxed out, and we don't want to pull upgrade value data anymore if we don't have to.
			Destroy(costLabel.gameObject);
			// Refresh the coin display here too, since this branch returns early.
			CoinsDisplay.instance.CoinsUpdate();
			
			return;
		}
		//otherwise, if we haven't reached max level
		else
		{
			nextUpgradeCost = upgradeCost[upgradeIndex+1];
			
			costLabel.text = nextUpgradeCost.ToString() + "$";

		}
        CoinsDisplay.instance.CoinsUpdate();

	}

    public void OnClick(string action)
    {
        
        switch(action)
        {
            case "START":
                // The scene name must be set before the loading screen is enabled.
                Loading.scene = "levelSelection";
                this.LoadingScreen.SetActive(true);
                break;
            case "BACK":
                Loading.scene = "MainMenu";
                this.LoadingScreen.SetActive(true);
                break;
          }
    }

}	
