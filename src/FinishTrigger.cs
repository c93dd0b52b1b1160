/*
 * When the player enters this trigger during play, it unlocks the next level, slows time, pays a
 * random coin bonus, stops play and schedules the game manager's Finish.
 */
using UnityEngine;

public class FinishTrigger : MonoBehaviour
{

    public AudioClip youWin;
    AudioSource audioSource;

    public int bounus;
    // Use this for initialization
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Stops later entries after play has ended from paying the bonus again.
        if (!GameManager.Instance.isPlaying)
        {
            return;
        }
        if (other.tag == "Player")
        {
            // Only raises saved progress, so replaying an earlier level never lowers it.
            if (PlayerPrefs.GetInt("currentLevel") < LevelSelection.Levelselected + 1)
            {
                PlayerPrefs.SetInt("currentLevel", LevelSelection.Levelselected + 1);
            }
            Time.timeScale = 0.5f;
            // The integer overload excludes 500, so the bonus is 150 to 499.
            bounus = Random.Range(150, 500);
            GameManager.Instance.isPlaying = false;
            GameManager.Instance.AcceleratorReleased();
            GameManager.Instance.ReverseReleased();
            GameManager.Instance.Invoke("Finish", 2);
            GameManager.Instance.bonusTxt.text = bounus.ToString();
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 0) + bounus);
            audioSource.PlayOneShot(youWin);
        }
    }

}
