using UnityEngine;

/// <summary>
/// Singleton that owns per-frame timing and shared settings; other scripts reach it through
/// DGA.control, so it must wake before any of them reads it.
/// </summary>
public class DGA : MonoBehaviour
{

    /// <summary>
    /// Stores the value of deltaTime clamped between two thresholds.
    /// </summary>
    [HideInInspector]
    public float clampedDeltaTime;

    /// <summary>
    /// Stores start time of the game.
    /// </summary>
    [HideInInspector]
    public float startTime;

    /// <summary>
    /// Tells if game status.
    /// </summary>
    [HideInInspector]
    public bool gameStarted;

    /// <summary>
    /// Calculates the base width of a game block.
    /// </summary>
    public float scaleToMovementSlowDown = 160;

    /// <summary>
    /// Holds reference to the generator of the wave form.
    /// </summary>
    public WaveGenerator waveGenerator;

    /// <summary>
    /// Keeps reference to an input manager.
    /// </summary>
    public InputManager inputManager;

    /// <summary>
    /// Affects the speed of block generation.
    /// </summary>
    public float tempo;

    /// <summary>
    /// Controls the transparent color of wave front.
    /// </summary>
    public Color waveFormTransparancyColor;

    /// <summary>
    /// Controller singleton.
    /// </summary>
    [HideInInspector]
    public static DGA control;


    /// <summary>
    /// Runs initialization methods of all the classes inside the game.
    /// </summary>    
    private void Initialize()
    {
        inputManager.Initialize();
        waveGenerator.Initialize();
        // Tempo is scaled by screen width against a 1280 pixel reference, e.g. tempo 2 on a 1920
        // pixel screen becomes 3.
        tempo = tempo * (Screen.width / 1280f);
    }

    /// <summary>
    /// Initiates the control object singleton.
    /// </summary>
    public void Awake()
    {

        // The first instance wins and initializes; a later copy destroys its own object, so
        // Initialize runs only once.
        if (control == null)
        {
            control = this;
            Initialize();
        }
        else
        {
            Destroy(gameObject);
        }

    }

    /// <summary>
    /// Clamps delta time.
    /// </summary>
    public void Update()
    {
        // Clamped to 0.016..0.06 so a long hitch moves things at most 0.06 seconds' worth, and a
        // very fast frame still moves at least 0.016 seconds' worth.
        clampedDeltaTime = Mathf.Clamp(Time.deltaTime, 0.016f, 0.06f);
    }
}
