using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the title image out when Submit is pressed, and starts the game at the same time.
/// </summary>
public class TitleControl : MonoBehaviour
{

    /// <summary>
    /// Calculates the speed of fade animation.
    /// </summary>
    public float fadeSpeed = 5;

    /// <summary>
    /// Keeps reference of GameObjects own Image component.
    /// </summary>    
    private Image titleImage;

    /// <summary>
    /// Cache fade type.
    /// </summary>
    private bool fadeOut;

    /// <summary>
    /// Keeps track of fade progress.
    /// </summary>
    private float fadeProgress = 1;


    /// <summary>
    /// Stores reference.
    /// </summary>
    public void Awake()
    {
        titleImage = transform.GetComponent<Image>();
    }

    /// <summary>
    /// Starts fading and starts the game.
    /// </summary>
    public void Update()
    {
        if (Input.GetButtonDown("Submit"))
        {
            fadeOut = true;
            // Setting gameStarted here is what lets WaveFormMover begin moving and scoring.
            DGA.control.gameStarted = true;
        }
        // Stops just above 0, within approximationFloat, so the colour is no longer rewritten
        // after the fade.
        if (fadeOut && (fadeProgress > StaticConstants.approximationFloat))
        {
            fadeProgress -= DGA.control.clampedDeltaTime * fadeSpeed;
            fadeProgress = Mathf.Clamp(fadeProgress, 0, 1);
            titleImage.color = new Color(titleImage.color.r, titleImage.color.g, titleImage.color.b, fadeProgress);
        }
    }
}
