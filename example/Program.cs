using System;
using UnityEngine;

/// <summary>
/// Plays the scene from a frame script on standard input, one step a line: "frames [button ...]"
/// holds those buttons for that many frames. After each line it prints what the scene shows.
/// </summary>
public static class Program
{

    /// <summary>
    /// Loads the scene and plays the script until it ends or Cancel quits.
    /// </summary>
    public static void Main()
    {
        Scene scene = new Scene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            for (int frame = int.Parse(words[0]); frame > 0 && !Engine.quit; frame--)
            {
                Engine.Frame(words[1..]);
            }
            Console.WriteLine(Describe(scene));
            if (Engine.quit)
            {
                Console.WriteLine("Cancel quit the game.");
                return;
            }
        }
    }

    /// <summary>
    /// One line of what the scene shows, read from the game's own objects.
    /// </summary>
    private static string Describe(Scene scene)
    {
        Color background = scene.backgroundImage.color;
        int drawnBlocks = scene.waveGenerator.transform.childCount + scene.generatedBlockWrapper.childCount;
        return FormattableString.Invariant($"frame {Time.frameCount}: title {scene.titleImage.color.a:0.00}, score{scene.waveFormMover.scoreText.text}, life{scene.waveFormMover.lifeScoreText.text}, game over {scene.gameOverImage.color.a:0.00}, background ({background.r:0.00}, {background.g:0.00}, {background.b:0.00}), drawing {scene.waveGenerator.previousWaveBlockType}, notes {scene.socketWrapper.childCount}, drawn blocks {drawnBlocks}");
    }
}
