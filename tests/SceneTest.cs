using UnityEngine;
using Xunit;

// The engine's state is static, so the tests play one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene on a 1280×720 screen for each test, and plays its frames.
/// </summary>
public abstract class SceneTest
{

    /// <summary>
    /// The scene under test.
    /// </summary>
    protected Scene scene;

    /// <summary>
    /// Builds and loads the scene.
    /// </summary>
    protected SceneTest()
    {
        Screen.width = 1280;
        Screen.height = 720;
        scene = new Scene();
    }

    /// <summary>
    /// Plays frames with these buttons held.
    /// </summary>
    protected static void Play(int frames, params string[] buttons)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(buttons);
        }
    }

    /// <summary>
    /// Plays the first frame, which makes the notes, gives every note one type and starts the game.
    /// </summary>
    protected WaveFormMover.MusicBlock[] StartWithNotes(StaticConstants.WaveBlockType type)
    {
        Play(1);
        WaveFormMover.MusicBlock[] notes = scene.waveFormMover.musicPatterns[0].musicBlocks;
        foreach (WaveFormMover.MusicBlock note in notes)
        {
            note.waveBlockType = type;
        }
        Play(1, "Submit");
        return notes;
    }
}
