/*
 * Crash handler. The first collision during play breaks the car apart by destroying its hinge and
 * wheel joints, hides the play UI, shows a mini camera and points SmoothCamera2D at fw. It then
 * slows time to 0.4, enables bloom and ends play. It also schedules a zoom step, an explosion at 5
 * seconds and the crash screen at 7.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class TotoCollision : MonoBehaviour
{
	public GameObject fw;
	CarScript car;
	
	

	void  OnCollisionEnter2D( Collision2D coll  )
	{

        if (!GameManager.Instance.isPlaying)
            return;



		// Only the first contact is examined, because the break at the end leaves the loop after
		// one pass.
		foreach(ContactPoint2D point in coll.contacts)
		{
			
			car = FindObjectOfType<CarScript>();
			var joint = car.gameObject.GetComponent<HingeJoint2D>();
			// The car's HingeJoint2D works as a one-time guard: once it is destroyed, later
			// contacts find none and do nothing.
			if(joint!=null)
			{

				Destroy(joint);
				Destroy(car.frontWheelJoint);
				Destroy(car.backWheelJoint);
				FindObjectOfType<GameManager>().playGUI.SetActive(false);
                GameManager.Instance.miniCam.SetActive(true);
                if(FindObjectOfType<SmoothCamera>())
				    FindObjectOfType<SmoothCamera>().cam.enabled = true;
				FindObjectOfType<SmoothCamera2D>().target = fw.transform;
                FindObjectOfType<SmoothCamera2D>().isTargetChanged = true;
				Invoke("zoomOut",0.2f);
				Invoke("GameOver",7f);
				Invoke("StopAddingExtras", 5f);
				if(GameManager.Instance.isPlaying)
                {
                    car.isDestroying = true;
                    // Invoke delays use scaled time, so at 0.4 the 7-second GameOver arrives after
                    // about 17.5 real seconds unless the time scale changes.
                    Time.timeScale = 0.4f;
                    Camera.main.transform
                            .GetComponent<Bloom>().enabled = true;

				}

				GameManager.Instance.isPlaying = false;
                car.isTurbo = false;
            }
            break;
		}
	}
	void GameOver()
	{
		
		FindObjectOfType<GameManager>().totoDown.SetActive(true);
		// Removes only this component, so it handles no further collisions.
		Destroy(this);
	}
	void zoomOut()
	{
        // Runs once, moving the size only a deltaTime fraction toward 8: at size 10 with a
        // deltaTime of 0.02 it becomes 9.96.
        Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, 8f,Time.deltaTime);
	}

    void StopAddingExtras()
    {
        FindObjectOfType<SmoothCamera2D>().isTargetChanged = false;
        this.Explode();
    }
	public void Explode()
	{
        // car is set only on the first contact, so calling Explode before any collision does
        // nothing.
        if (car)
        {
            car.Explode();
        }
	}
}
