/*
 * During play, moves the track object ahead by twice x when the player enters this trigger, then
 * blocks repeats for 10 seconds.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
	public GameObject trackObj;

	bool isMoved;

	public float x=1031.5f;

    void  OnTriggerEnter2D( Collider2D  other  ){
        if (!GameManager.Instance.isPlaying)
            return;
		if (other.tag == "Player") 
		{
			if(!isMoved)
			{
				// With the default x of 1031.5, this adds 2063 to the track's x.
				trackObj.transform.position = new Vector3(trackObj.transform.position.x + (x*2),  trackObj.transform.position.y, trackObj.transform.position.z);
				isMoved = true;

				Invoke("Reset",10);
			}
		}

		
	}
	void Reset()
	{
		isMoved = false;
	}

}
