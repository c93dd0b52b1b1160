/*
 * Camera that follows the car. On enable it jumps so the car sits near a fixed viewport point,
 * then turns on GameManager's render object; it turns that object off again when disabled. Each
 * frame it eases toward keeping the car at viewport point (0.35, 0.6) during play, or (0.35, 0.4)
 * otherwise, closing only half of the vertical gap.
 */
using UnityEngine;

public class SmoothCamera : MonoBehaviour 
{
	Transform target;
	
	public Camera cam;


	public float dampTime = 0.15f;
	private Vector3 velocity = Vector3.zero;
	void Start ()
	{
		// Start runs after the first OnEnable, so that first OnEnable depends on cam already being
		// assigned in the Inspector.
		cam = gameObject.GetComponent<Camera>();


	}

    void OnEnable()
    {
        if (target == null)
        {
            target = FindObjectOfType<CarScript>().gameObject.transform;
        }

        // The viewport z is the car's distance from the camera, reused so the world point lies at
        // the car's depth.
        Vector3 viewPosition = cam.WorldToViewportPoint(target.position);

        // Delta is how far the car is from where it should appear; halving y softens vertical
        // following, so a 4 unit vertical gap moves the camera only 2.
        Vector3 delta = target.position-cam.ViewportToWorldPoint(new Vector3(0.35f, 0.4f, viewPosition.z));
        delta.y/=2;

        Vector3 destination = transform.position + delta;
        transform.position =  destination;
        GameManager.Instance.camRendrer.SetActive(true);
    }
	void OnDisable()
	{
        // Skips the call when the render object is already gone.
        if (GameManager.Instance.camRendrer != null)
        {
            GameManager.Instance.camRendrer.SetActive(false);
        }
	}

	// Update is called once per frame
	void Update()
	{
		if(target == null)
		{
			target =FindObjectOfType<CarScript>().gameObject.transform;
		}
		else if (target) 
		{
            if(GameManager.Instance.isPlaying){
            Vector3 viewPosition = cam.WorldToViewportPoint(target.position);
            
            Vector3 delta = target.position-cam.ViewportToWorldPoint(new Vector3(0.35f, 0.6f, viewPosition.z));
            delta.y/=2;
            
            Vector3 destination = transform.position + delta;
            // SmoothDamp eases toward the destination over about dampTime seconds and carries
            // velocity between frames.
            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
            }
            else
            {
                Vector3 viewPosition = cam.WorldToViewportPoint(target.position);
                
                Vector3 delta = target.position-cam.ViewportToWorldPoint(new Vector3(0.35f, 0.4f, viewPosition.z));
                delta.y/=2;
                
                Vector3 destination = transform.position + delta;
                transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
            }
		
		}
		
		
	}

}
