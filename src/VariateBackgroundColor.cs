using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drifts the background image toward a randomly picked colour from fadeColors, then picks another.
/// </summary>
public class VariateBackgroundColor : MonoBehaviour
{

    /// <summary>
    /// Holds the colors of a constant set.
    /// </summary>
    public Color[] fadeColors;

    /// <summary>
    /// Calculates speed of fading.
    /// </summary>
    public float lerpTempoSpeed;

    /// <summary>
    /// Keeps reference to Image component of this background.
    /// </summary>    
    private Image colorVariatedImage;

    /// <summary>
    /// Stores and feeds the current index of fadecolors array.
    /// </summary>
    private int currentFadeIndex;

    /// <summary>
    /// Stores lerp position between current color and target color.
    /// </summary>
    private float lerpProgress;
    

    /// <summary>
    /// Stores reference.
    /// </summary>
    public void Awake()
    {
        colorVariatedImage = transform.GetComponent<Image>();
    }

    /// <summary>
    /// Fades color between fadeColor array.
    /// </summary>
    public void Update()
    {
        if (lerpProgress < 1 - StaticConstants.approximationFloat)
        {
            // Speed scales with tempo, so a faster game also changes colour faster.
            lerpProgress += DGA.control.clampedDeltaTime * lerpTempoSpeed * DGA.control.tempo;
            lerpProgress = Mathf.Clamp(lerpProgress, 0, 1);
            // Lerps from the current colour rather than a fixed start, so the approach eases and
            // speeds up as lerpProgress grows.
            colorVariatedImage.color = Color.Lerp(colorVariatedImage.color, fadeColors[currentFadeIndex], lerpProgress);
        }
        else
        {
            // Random.Range(0, Length) for floats can return Length itself, so the clamp keeps the
            // index in range; fadeColors must not be empty.
            currentFadeIndex = Mathf.FloorToInt(Mathf.Clamp(Random.Range(0f, fadeColors.Length), 0, fadeColors.Length - 1));
            lerpProgress = 0;
        }

    }

}
