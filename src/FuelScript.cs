/*
 * Fuel pickup: when the player touches it during play, it asks GameManager to add fuel and
 * destroys itself.
 */
using UnityEngine;

public class FuelScript : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other) {
        if (!GameManager.Instance.isPlaying) {
            return;
        }

        if (other.tag == "Player") { // collect
            GameManager.Instance.AddFuel();
            Destroy(this.gameObject, 0);
        }
    }
}
