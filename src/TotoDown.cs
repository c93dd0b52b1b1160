/*
 * When enabled, hides the play UI. After 3 seconds it freezes the car's body, marks the resume
 * dialog as a crash, ends play, shows the crash screen and disables itself.
 */
using UnityEngine;

public class TotoDown : MonoBehaviour 
{


	public GameObject gamePlayUI;
	
	void OnEnable()
	{
		GameManager.Instance.playGUI.SetActive(false);
		Invoke("GameOver",3f);
	}
	void GameOver()
	{
		
		FindObjectOfType<CarScript>().physicsBody.isKinematic = true;
		FindObjectOfType<CarScript>().physicsBody.velocity = Vector2.zero;
		FindObjectOfType<CarScript>().physicsBody.angularVelocity = 0;
		// Set before the crash screen is shown, so the dialog that screen opens reads CRASH.
		ResumeGame.dialog = ResumeGame.DialogType.CRASH;
		GameManager.Instance.isPlaying = false;
		GameManager.Instance.carCrashedGUI.SetActive(true);
		this.gameObject.SetActive(false);
	}
	
}
