/*
 * Crash trigger on hurdles. On contact with a wheel or the player during play, it tears the car
 * apart by destroying its hinge and both wheel joints. It then hides the play GUI, points the
 * follow camera at this object, starts a 0.4 slow motion that CarScript.Update eases back,
 * explodes the car and schedules GameOver after five seconds. Finally it deactivates its own
 * object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class collisonWithHurdles : MonoBehaviour
{
    public GameObject fw;
    CarScript car;
    HingeJoint2D head;

    void Start()
    {
        fw = this.gameObject;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (!GameManager.Instance.isPlaying) {
            return;
        }

        if (coll.gameObject.tag == "Wheel" || coll.gameObject.tag == "Player")
        {
            head = FindObjectOfType<TotoCollision>().gameObject.GetComponent<HingeJoint2D>();
            // The loop always breaks after its first pass, so teardown runs at most once per
            // collision. It runs only while the car still has its HingeJoint2D.
            foreach (ContactPoint2D contact in coll.contacts) {
                car = FindObjectOfType<CarScript>();
                HingeJoint2D g = car.gameObject.GetComponent<HingeJoint2D>();
                if (g != null)
                {
                    Destroy(g);
                    Destroy(car.frontWheelJoint);
                    Destroy(car.backWheelJoint);
                    FindObjectOfType<GameManager>().playGUI.SetActive(false);
                    GameManager.Instance.miniCam.SetActive(true);
                    if(FindObjectOfType<SmoothCamera>())
                        FindObjectOfType<SmoothCamera>().cam.enabled = true;
                    FindObjectOfType<SmoothCamera2D>().target = fw.transform;
                    FindObjectOfType<SmoothCamera2D>().isTargetChanged = true;
                    Invoke("zoomOut", 0.2f);
                    Invoke("GameOver", 5);
                    StopAddingExtras();
                    if (GameManager.Instance.isPlaying) {
                        // isDestroying is what lets CarScript.Update restore the time scale and
                        // later turn the bloom off.
                        car.isDestroying = true;
                        Time.timeScale = 0.4f;
                        Camera.main.transform.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().enabled = true;
                    }
                    GameManager.Instance.isPlaying = false;
                    car.isTurbo = false;
                }
                break;
            }
			this.gameObject.SetActive(false);
        }
    }

    void GameOver()
    {
        FindObjectOfType<GameManager>().totoDown.SetActive(true);
        // Shows the totoDown object, then removes this component.
        Destroy(this);
    }
    

    void zoomOut()
    {
        // This is a single lerp step by a deltaTime fraction; from size 5 with deltaTime 0.02 it
        // moves to 5.06.
        Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, 8, Time.deltaTime);
    }

    void StopAddingExtras()
    {
        FindObjectOfType<SmoothCamera2D>().isTargetChanged = false;
        Explode();
    }

    public void Explode()
    {
        // car is set only inside the collision loop, so Explode does nothing if no collision
        // reached it.
        if (car)
        {
            car.Explode();
            car.gameObject.GetComponent<SpriteRenderer>().color = Color.black;
            Destroy(head);
        }
    }
}
