using UnityEngine;

/// <summary>
/// Reads the two play keys each frame and decides whether they count as one simultaneous press.
/// </summary>
public class InputManager : MonoBehaviour
{

    /// <summary>
    /// Calculates the threshold for the simultaneous input.
    /// </summary>
    public float simultaneousInputTimeThreshold = 0.1f;

    /// <summary>
    /// Tells if top key is pressed.
    /// </summary>
    [HideInInspector]
    public bool topInputActive;

    /// <summary>
    /// Tells if bottom key is pressed.
    /// </summary>
    [HideInInspector]
    public bool bottomInputActive;

    /// <summary>
    /// Tells if both keys are pressed.
    /// </summary>
    [HideInInspector]
    public bool simultaneousInputActive;

    /// <summary>
    /// Stores press time of the top key.
    /// </summary>    
    private float topInputStartTime;

    /// <summary>
    /// Stores press time of the bottom key.
    /// </summary>
    private float bottomInputStartTime;

    /// <summary>
    /// Runs initialization methods.
    /// </summary>
    public void Initialize()
    {
        // Puts the top press time two thresholds away from the bottom one, so both keys held at
        // start are not taken as simultaneous.
        topInputStartTime = bottomInputStartTime - simultaneousInputTimeThreshold * 2;
    }


    /// <summary>
    /// Setting input states.
    /// </summary>
    private void CacheInput()
    {

        if (Input.GetButton("topInput"))
        {
            // The press time is recorded only on the frame the key goes down, not while it is
            // held.
            if (!topInputActive)
            {
                topInputStartTime = Time.time;
            }
            topInputActive = true;
        }
        else
        {
            topInputActive = false;
        }

        if (Input.GetButton("bottomInput"))
        {
            if (!bottomInputActive)
            {
                bottomInputStartTime = Time.time;
            }
            bottomInputActive = true;
        }
        else
        {
            bottomInputActive = false;
        }

        // Both keys must be held and pressed less than the threshold apart, e.g. 0.1 s; pressing
        // the second key later than that gives no simultaneous input.
        simultaneousInputActive = topInputActive && bottomInputActive && (Mathf.Abs(topInputStartTime - bottomInputStartTime) < simultaneousInputTimeThreshold);

    }

    /// <summary>
    /// Trigger input states and quit game on escape.
    /// </summary>
    public void Update()
    {

        CacheInput();

        // Application.Quit has no effect in the editor.
        if (Input.GetButtonDown("Cancel"))
        {
            Application.Quit();
        }

    }

}
