/*
 * Level select screen: enables buttons by the saved "currentLevel", moves a glow marker to the
 * picked level, and starts a scene change.
 */
using UnityEngine.UI;
using UnityEngine;
public class LevelSelection : MonoBehaviour
{
    public Button[] levelBtns;
    public GameObject[] glow;
    public static int Levelselected;
    public GameObject LoadingScreen;

    private GameManager getRef;
   

    void Start()
    {
        for (int i = 0; i < levelBtns.Length; i++)
        {
            // For currentLevel n up to 14, buttons 1 to n are enabled; n of 3 enables buttons 1, 2
            // and 3. A value of 15 enables every button.
            if(PlayerPrefs.GetInt("currentLevel")>i && PlayerPrefs.GetInt("currentLevel")<=14)
            {
                levelBtns[i+1].interactable = true;
            }
            else if(PlayerPrefs.GetInt("currentLevel") == 15) 
            {
                levelBtns[i].interactable = true;
            }
        }

        foreach(GameObject go in glow)
        {
            go.SetActive(false);
        }
        // Levelselected is static, so the last pick is highlighted again when the screen reloads.
        glow[Levelselected].SetActive(true);
    }

    public void SelectLevel(int i)
    {
        // Locked buttons leave the selection and glow as they were.
        if (levelBtns[i].interactable)
        { 
            Levelselected = i;

            foreach(GameObject go in glow)
            {
                go.SetActive(false);
            }

            glow[i].SetActive(true);
        }
    }

   public void OnClick(string action)
   {
        switch (action)
        { 
            case "START":
                // Sets Loading.scene to the target scene name before showing the loading screen.
                Loading.scene = "Game";
                LoadingScreen.SetActive(true);
                break;
            case "BACK":
                Loading.scene = "Garage";
                LoadingScreen.SetActive(true);
                break;
        }
   }
}
