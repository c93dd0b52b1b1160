/*
 * Coin pickup: when the player touches it during play, it adds one coin, drops its collider so it
 * cannot count twice, then flies toward a point near the top of the screen and destroys itself on
 * arrival.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
    bool move = false;
    Camera cam;
    Vector3 velocity = Vector3.zero;

	void Start () {
        cam = FindObjectOfType<Camera>();
	}

    void Update () {
        if (!move) {
            return;
        }

        // The target is recomputed each frame because the camera moves; on 1920×1080 it is screen
        // point (893, 1026).
        var position = cam.ScreenToWorldPoint(new Vector3(Screen.width / 2.15f, Screen.height * 0.95f, 0));
        
        transform.position = Vector3.MoveTowards(transform.position, position, Time.deltaTime * 20);

        if (Vector3.Distance(position, transform.position) < 0.01f) {
            Destroy(gameObject);
        }
	}

    void OnTriggerEnter2D(Collider2D other) {
        if (!GameManager.Instance.isPlaying) {
            return;
        }

        if (other.tag == "Player") { // collect
            move = true;
            Destroy(GetComponent<BoxCollider2D>());
            GameManager.Instance.AddCoins(1);
        } 
    }
}
