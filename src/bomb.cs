using UnityEngine;

/// <summary>
/// Hides its own object on the first 2D collision it takes.
/// </summary>
public class bomb : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D col)
    {
        gameObject.SetActive(false);
    }
}
