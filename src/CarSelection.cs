/*
 * Lets the player browse cars, see each price and buy the car on show, keeping state in
 * PlayerPrefs: "activeCar" holds the index on show, "coins" the balance, and a "car"+index key
 * marks a bought car. Start restores the saved car, next and previuos step through with
 * wrap-around, and BuyCar spends coins to unlock play.
 */
using UnityEngine.UI;
using UnityEngine;

public class CarSelection : MonoBehaviour
{
    public GameObject[] cars;
    public int[] price;
    public static int carselected;
    /// <summary>
    /// Shared position in cars and price, so price needs at least as many entries as cars.
    /// </summary>
    public int index;

    public GameObject btnBuy;
    public GameObject insufficientCashUI;

    public Button playBtn;
    public Text priceTxt;
    public Text totalCashTxt;

    void Start()
    {
        index = PlayerPrefs.GetInt("activeCar", 0);

        // Hide every car so that only the restored one is visible.
        foreach (GameObject go in cars)
        {
            go.SetActive(false);
      }

        cars[index].SetActive(true);

        // Car 0 counts as owned without buying; any other car is owned once BuyCar writes its key.
        // An unowned car always ends with the buy button shown and play disabled.
        if (index == 0 || PlayerPrefs.HasKey("car" + index))
        {
            btnBuy.SetActive(false);
            playBtn.interactable = true;
        }
        else
        {
            if (index == 1 || PlayerPrefs.HasKey("car" + (index - 1)))
            { 
                btnBuy.SetActive(true);
                playBtn.interactable = false;
            }
            else
            {
                playBtn.interactable = true;
                btnBuy.SetActive(false);
            }
            btnBuy.SetActive(true);
            playBtn.interactable = false;
        }
        priceTxt.text = "Price : " + price[index].ToString();
    }

    public void next()
    {
        cars[index].SetActive(false);
        index++;
        // Wrap past the end: with three cars, index 2 becomes 3 and then 0.
        index = (index == cars.Length) ? 0 : index;

        cars[index].SetActive(true);
        // Saved on each step, so Start reopens on the last car viewed, bought or not.
        PlayerPrefs.SetInt("activeCar", index);

        if (index == 0 || PlayerPrefs.HasKey("car" + index))
        {
            btnBuy.SetActive(false);
            playBtn.interactable = true;
        }
        else
        {
            if (index == 1 || PlayerPrefs.HasKey("car" + (index - 1)))
            {
                btnBuy.SetActive(true);
                playBtn.interactable = false;
            }
            else
            {
                playBtn.interactable = true;
                btnBuy.SetActive(false);
            }
            priceTxt.text = "Price :" + price[index].ToString();
            btnBuy.SetActive(true);
            playBtn.interactable = false;
        }
    }

    //عكس

    public void previuos()
    {
        cars[index].SetActive(false);
        index--;
        // Wrap below the start: index 0 becomes -1 and then cars.Length - 1.
        index = (index == -1) ? cars.Length-1 : index;

        cars[index].SetActive(true);
        PlayerPrefs.SetInt("activeCar", index);

        if (index == 0 || PlayerPrefs.HasKey("car" + index))
        {
            btnBuy.SetActive(false);
            playBtn.interactable = true;
        }
        else
        {
            if (index == 1 || PlayerPrefs.HasKey("car" + (index - 1)))
            {
                btnBuy.SetActive(true);
                playBtn.interactable = false;
            }
            else
            {
                playBtn.interactable = true;
                btnBuy.SetActive(false);
            }
            priceTxt.text = "Price :" + price[index].ToString();
            btnBuy.SetActive(true);
            playBtn.interactable = false;
        }
    }

    public void BuyCar()
   {
        int totalcash = PlayerPrefs.GetInt("coins");
        
        // Too few coins only shows the warning; nothing is deducted or saved.
        if(totalcash < price[index])
        {
            insufficientCashUI.SetActive(true);
        }
        else
        {
            // Example: 500 coins and a price of 300 leave 200.
            totalcash -= price[index];
            PlayerPrefs.SetInt("coins", totalcash);
            // Only the key's presence is checked when browsing; Save writes the prefs to disk at
            // once.
            PlayerPrefs.SetInt("car" + index, 1);
            PlayerPrefs.Save();
            totalCashTxt.text = totalcash.ToString();
            playBtn.interactable = true;
            btnBuy.SetActive(false);
        }
   }
}
