/*
 * Shows the stored coin total, refreshed from PlayerPrefs every second and on demand through the
 * static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsDisplay : MonoBehaviour {
    public Text coinsLabel;
    public static CoinsDisplay instance;

    void Start() {
        instance = this;
        InvokeRepeating("CoinsUpdate", 0, 1);
    }

    public void CoinsUpdate() {        
        coinsLabel.text = PlayerPrefs.GetInt("coins").ToString();
    }
}
