/*
 * Loads the scene named by the static scene field 0.1 seconds after its object is enabled. It then
 * fills the loading bar from the load progress each frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public static string scene = "Game";
    
    public Image loadingBar;

    AsyncOperation async;

    void OnEnable()
    {
        // Resets time scale first, because a WaitForSeconds started at time scale 0 would never
        // finish.
        Time.timeScale = 1f;
        StartCoroutine(StartGame());
    }

    IEnumerator StartGame()
    {
        yield return new WaitForSeconds(0.1f);
        async = Application.LoadLevelAsync(scene);
        async.allowSceneActivation = true;
    }

    void Update()
    {
        if (async != null && !async.isDone && loadingBar != null)
        {
            loadingBar.fillAmount = async.progress;
        }
    }
}
