using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Fades the game-over image in once StartFade is called; it never fades back out.
/// </summary>
public class GameOverControl : MonoBehaviour
{

    /// <summary>
    /// Calculates the speed of fade animation.
    /// </summary>
    public float fadeSpeed = 5;

    /// <summary>
    /// Keeps reference to the gameover image.
    /// </summary>    
    private Image gameOverImage;

    /// <summary>
    /// Stores fade animation progress.
    /// </summary>
    private float fadeProgress = 0;

    /// <summary>
    /// Tells if fade animation is fade in or fade out.
    /// </summary>
    private bool fadeIn;


    /// <summary>
    /// Getting reference.
    /// </summary>
    public void Awake()
    {
        gameOverImage = transform.GetComponent<Image>();
    }

    /// <summary>
    /// Starts animation.
    /// </summary>
    public void StartFade()
    {
        fadeIn = true;
    }

    /// <summary>
    /// Run fade in animation if game is over.
    /// </summary>
    public void Update()
    {

        // Stops just below 1, within approximationFloat, so the colour is no longer rewritten once
        // the fade is done.
        if (fadeIn && (fadeProgress < 1 - StaticConstants.approximationFloat))
        {
            // With fadeSpeed 5 and frames clamped to at least 0.016 s, the fade takes at most
            // about 13 frames.
            fadeProgress += DGA.control.clampedDeltaTime * fadeSpeed;
            fadeProgress = Mathf.Clamp(fadeProgress, 0, 1);
            gameOverImage.color = new Color(gameOverImage.color.r, gameOverImage.color.g, gameOverImage.color.b, fadeProgress);
        }
    }

}
