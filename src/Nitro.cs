/*
 * Pickup trigger: during play, a player touching it gains nitro and the pickup is destroyed at
 * once.
 */
using UnityEngine;

public class Nitro : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if(!GameManager.Instance.isPlaying)
            return;
        if (other.tag == "Player")
        {
            GameManager.Instance.AddNitro();
            Destroy(this.gameObject, 0);
        }
    }
}
