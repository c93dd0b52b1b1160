/*
 * Destroys its object two seconds after callDestroy is set, clearing isActive so finders skip it.
 */
using UnityEngine;

public class DestroyPath : MonoBehaviour
{
    public bool callDestroy = false;
    public bool isActive = true;

    // Update is called once per frame
    void Update()
    {
        if (callDestroy)
        {
            isActive = false;
            callDestroy = false;
            Destroy(gameObject, 2);
        }
    }
}
