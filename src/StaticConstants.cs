using UnityEngine;

/// <summary>
/// Shared constants; approximationFloat is the tolerance used to stop fades and the life check.
/// </summary>
public class StaticConstants : MonoBehaviour
{

    /// <summary>
    /// Holds approximation value for all the calculations.
    /// </summary>
    public static float approximationFloat = 0.001f;

    /// <summary>
    /// Holds reference types types of block.
    /// </summary>
	public enum WaveBlockType { none, top, bottom, simultaneous };
}
