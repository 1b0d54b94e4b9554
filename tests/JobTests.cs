/*
 * These tests drive the scene that SceneTest builds for each test, one frame at a time through
 * Play, with named buttons held. After each run they check the game's state through DGA.control,
 * the scene's objects and the static Engine fields. Setting Engine.frameStep or Screen.width
 * changes timing or layout for later frames, or for a scene built after the change.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One short test a job, through the scene as the example builds it.
/// </summary>
public class JobTests : SceneTest
{

    [Fact]
    public void SubmitFadesTheTitleAndStartsTheGame()
    {
        // The first frame alone does not start the game, and the title stays fully opaque until
        // Submit.
        Play(1);
        Assert.False(DGA.control.gameStarted);
        Assert.Equal(1, scene.titleImage.color.a);

        // One Submit frame starts the game, and the title's alpha begins to fall but stays between
        // 0.5 and 0.99.
        Play(1, "Submit");
        Assert.True(DGA.control.gameStarted);
        Assert.InRange(scene.titleImage.color.a, 0.5f, 0.99f);

        Play(20);
        Assert.InRange(scene.titleImage.color.a, 0, StaticConstants.approximationFloat);
    }

    [Fact]
    public void KeysPressedWithinTheThresholdMakeOneSimultaneousPress()
    {
        InputManager input = DGA.control.inputManager;
        Play(1, "topInput");
        // Both keys are held in the frame after top alone, which is within the threshold, so they
        // count as one simultaneous press.
        Play(1, "topInput", "bottomInput");
        Assert.True(input.simultaneousInputActive);

        Play(1);
        // After a released frame, ten frames of top alone put the second key outside the
        // threshold, so both keys are active but not simultaneous.
        Play(10, "topInput");
        Play(1, "topInput", "bottomInput");
        Assert.True(input.topInputActive && input.bottomInputActive);
        Assert.False(input.simultaneousInputActive);
    }

    [Fact]
    public void HeldKeysDrawGrowingBlocksThatAreLetGo()
    {
        WaveGenerator generator = scene.waveGenerator;
        Play(3, "topInput");
        // The held key builds a drawn object as the generator's first child, and the growing block
        // is that object's first child.
        Transform drawn = generator.transform.GetChild(0);
        RectTransform block = drawn.GetChild(0).GetComponent<RectTransform>();
        Assert.Equal(generator.topColor, block.GetComponent<Image>().color);
        float width = block.sizeDelta.x;
        Play(1, "topInput");
        Assert.True(block.sizeDelta.x > width);

        // Switching keys hands the finished drawn object to generatedBlockWrapper and starts a new
        // bottom-coloured one under the generator.
        Play(1, "bottomInput");
        Assert.Equal(drawn, scene.generatedBlockWrapper.GetChild(0));
        Assert.Equal(generator.bottomColor, generator.transform.GetChild(0).GetChild(0).GetComponent<Image>().color);

        // Releasing every key moves the second drawn object too, so the generator is left empty
        // and the wrapper holds two.
        Play(1);
        Assert.Equal(0, generator.transform.childCount);
        Assert.Equal(2, scene.generatedBlockWrapper.childCount);
    }

    [Fact]
    public void NotesScrollLeftAndAreReplacedWhenACycleEnds()
    {
        Play(1, "Submit");
        WaveFormMover.MusicBlock[] old = scene.waveFormMover.musicPatterns[0].musicBlocks;
        float x = old[0].musicBlockTransform.position.x;
        Play(10);
        Assert.True(old[0].musicBlockTransform.position.x < x);

        // The loop stops when the reference to musicBlocks changes, with a 1000-frame cap so a
        // cycle that never ends cannot hang the test.
        for (int i = 0; i < 1000 && scene.waveFormMover.musicPatterns[0].musicBlocks == old; i++)
        {
            Play(1);
        }
        WaveFormMover.MusicBlock[] fresh = scene.waveFormMover.musicPatterns[0].musicBlocks;
        Assert.NotSame(old, fresh);
        Assert.Equal(scene.waveFormMover.patternSize, fresh.Length);
        // Unity's overloaded == reports a destroyed object as null, so the old note's object is
        // gone.
        Assert.True(old[0].musicBlock == null);
        int halves = 0;
        foreach (WaveFormMover.MusicBlock note in fresh)
        {
            halves += note.waveBlockType == StaticConstants.WaveBlockType.simultaneous ? 1 : 0;
        }
        // Each simultaneous note adds a separate top half under the socket wrapper. For example, 8
        // notes with 2 simultaneous ones give 10 children.
        Assert.Equal(fresh.Length + halves, scene.socketWrapper.childCount);
    }

    [Fact]
    public void MatchingKeysScoreAndMismatchesTakeLife()
    {
        WaveFormMover mover = scene.waveFormMover;
        StartWithNotes(StaticConstants.WaveBlockType.top);
        Play(250, "topInput");
        Assert.True(mover.playerScore > 0);
        Assert.True(mover.lifeScore > 1000);
        Assert.Equal(" " + Mathf.FloorToInt(mover.playerScore), mover.scoreText.text);

        float score = mover.playerScore, life = mover.lifeScore;
        Play(10, "bottomInput");
        Assert.Equal(score, mover.playerScore);
        // A mismatch costs no score and takes 8 life over ten frames, which is 0.8 per frame at
        // the default step.
        Assert.Equal(life - 8, mover.lifeScore, 2);
        Assert.Equal(" " + Mathf.FloorToInt(mover.lifeScore), mover.lifeScoreText.text);

        // At half the frame rate, half the frames take as much life in the same time.
        Engine.frameStep = 1f / 30;
        Play(5, "bottomInput");
        Assert.Equal(life - 16, mover.lifeScore, 2);
    }

    [Fact]
    public void SpentLifeFadesInTheGameOverImageForGood()
    {
        scene.waveFormMover.lifeScore = 5;
        StartWithNotes(StaticConstants.WaveBlockType.top);
        // With 5 life and no key held, 150 frames still leave the game-over image fully
        // transparent.
        Play(150);
        Assert.Equal(0, scene.gameOverImage.color.a);

        Play(100);
        Assert.Equal(0, scene.waveFormMover.lifeScore);
        Assert.True(scene.gameOverImage.color.a > 1 - 2 * StaticConstants.approximationFloat);

        // Scoring again restores life, but the game-over image stays visible.
        Play(30, "topInput");
        Assert.True(scene.waveFormMover.lifeScore > 0);
        Assert.True(scene.gameOverImage.color.a > 1 - 2 * StaticConstants.approximationFloat);
    }

    [Fact]
    public void BackgroundDriftsToAFadeColor()
    {
        Color target = scene.backgroundImage.GetComponent<VariateBackgroundColor>().fadeColors[0];
        Play(300);
        Color color = scene.backgroundImage.color;
        Assert.Equal(target.r, color.r, 2);
        Assert.Equal(target.g, color.g, 2);
        Assert.Equal(target.b, color.b, 2);
    }

    [Fact]
    public void DrawnBlocksLeftOfTheThresholdAreRemoved()
    {
        Play(1, "Submit");
        Play(5, "topInput");
        Play(1);
        Transform drawn = scene.generatedBlockWrapper.GetChild(0);
        // The released block stays in the wrapper for 60 frames and is destroyed within the next
        // 10.
        Play(60);
        Assert.Equal(1, scene.generatedBlockWrapper.childCount);

        Play(10);
        Assert.Equal(0, scene.generatedBlockWrapper.childCount);
        Assert.True(drawn == null);
    }

    [Fact]
    public void CancelQuits()
    {
        Play(1, "Cancel");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void DgaClampsDeltaTimeAndScalesTempoByScreenWidth()
    {
        // clampedDeltaTime keeps the frame step between 0.016 and 0.06, so 0.001 becomes 0.016,
        // 0.5 becomes 0.06, and 0.03 passes through unchanged.
        Engine.frameStep = 0.001f;
        Play(1);
        Assert.Equal(0.016f, DGA.control.clampedDeltaTime);
        Engine.frameStep = 0.5f;
        Play(1);
        Assert.Equal(0.06f, DGA.control.clampedDeltaTime);
        Engine.frameStep = 0.03f;
        Play(1);
        Assert.Equal(0.03f, DGA.control.clampedDeltaTime);

        Screen.width = 1920;
        // Tempo is set when the scene is built, so the new width only takes effect in a fresh
        // scene.
        new Scene();
        Assert.Equal(3, DGA.control.tempo);
    }

    [Fact]
    public void ASecondDgaDestroysItsOwnObject()
    {
        // The copy's DGA finds DGA.control already set, so it destroys its own object and the
        // original stays as control.
        GameObject second = Object.Instantiate(scene.dga.gameObject);
        Play(1);
        Assert.True(second == null);
        Assert.Same(scene.dga, DGA.control);
        Assert.False(scene.dga == null);
    }
}
