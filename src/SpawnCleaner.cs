using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Removes its object once its world x drops below the threshold.
/// </summary>
public class SpawnCleaner : MonoBehaviour
{

    /// <summary>
    /// Stores the left threshold coordinate of the rect transform.
    /// </summary>
    public float threshold;

    /// <summary>
    /// Clears game objects if they are out of window.
    /// </summary>
    public void Update()
    {
        if (transform.position.x < threshold)
        {
            Destroy(transform.gameObject);
        }
    }
}
