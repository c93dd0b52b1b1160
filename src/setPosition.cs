using UnityEngine;

/// <summary>
/// Moves its object back to spawnPoint whenever it is disabled, if a spawn point is set.
/// </summary>
public class setPosition : MonoBehaviour
{
    public Transform spawnPoint;

    private void OnDisable()
    {
        if (spawnPoint != null)
        {
            gameObject.transform.position = spawnPoint.position;
        }
    }
}
