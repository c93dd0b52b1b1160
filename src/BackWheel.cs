using UnityEngine;

/// <summary>
/// Tells CarScript whether the back wheel touches the ground, counted from its contacts.
/// </summary>
public class BackWheel : MonoBehaviour
{
    public bool isGrounded;
    int contacts;

    void OnCollisionEnter2D(Collision2D coll)
    {
        contacts++;
        isGrounded = true;
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        contacts--;
        isGrounded = contacts > 0;
    }
}
