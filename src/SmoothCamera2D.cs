/*
 * Side-scrolling follow camera for the car: each frame it eases so the target sits 15% across the
 * screen. During play it also widens the orthographic size as the target moves away from y = 0 and
 * drives a motion blur effect from the car's turbo state. Other scripts can swap the target, as
 * the crash handler does when it points the camera at fw.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class SmoothCamera2D : MonoBehaviour
{ 
	private CarScript car;
	
	public Transform target;
	
	private Camera cam;
	public bool isTargetChanged;
	public float dampTime = 0.15f;
	private Vector3 velocity = Vector3.zero;



	void Start()
	{
		cam = gameObject.GetComponent<Camera>();
	}

	static float delayTime=0;
	// Update is called once per frame
	void Update()
	{
		// The frame that finds the car only sets the target and returns, so following starts on
		// the next frame.
		if(car == null)
		{
			car = FindObjectOfType<CarScript>();
			target = car.transform;
			return;
		}
		if(isTargetChanged&&target!=null)
		{
			if (Time.time - delayTime >= 0.5f) 
			{
				delayTime = Time.time;
		
			var addingToTarget = target.position;
		
		addingToTarget.x+=25f;
		
		addingToTarget.y = 0;
				
			}
	}
		if(target)
		{
            if(GameManager.Instance.isPlaying)
            {
                Vector3 viewPosition = cam.WorldToViewportPoint(target.position);
                
                // The point uses the target's own viewport y, so delta lies only along the
                // camera's horizontal axis and the camera tracks the target sideways.
                Vector3 delta = target.position-cam.ViewportToWorldPoint(new Vector3(0.15f, viewPosition.y, viewPosition.z));
                delta.y/=2;
                
                Vector3 destination = transform.position + delta;
                transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);

                // Turbo snaps the blur to 0.6; otherwise the blur decays toward zero by about 4 ×
                // deltaTime of the remaining amount each frame, and the effect stays enabled.
                if (car.isTurbo) {
                    GetComponent<MotionBlur> ().enabled = true;
                    GetComponent<MotionBlur> ().blurAmount = 0.6f;
                } else {
                    GetComponent<MotionBlur> ().blurAmount = Mathf.Lerp (GetComponent<MotionBlur> ().blurAmount, 0, Time.deltaTime * 4);
                }
                // The size grows with distance from y = 0: at y = 8 it is 8 + 2 = 10, and at y =
                // -4 it is 9.
                cam.orthographicSize=8f+1f*Mathf.Abs(target.position.y/4);
            }
		
		else
		{
				Vector3 viewPosition = cam.WorldToViewportPoint(target.position);
				
				Vector3 delta = target.position-cam.ViewportToWorldPoint(new Vector3(0.15f, viewPosition.y, viewPosition.z));
				delta.y/=2;
				
				Vector3 destination = transform.position + delta;
				transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
				
		}
		}
		
		
	}

	}
