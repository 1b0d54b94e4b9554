using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests : SceneTest
{

    /// <summary>
    /// World height between the side lines, 0.55 and 0.45 of the screen's height.
    /// </summary>
    private const float sideGap = 72;

    [Fact]
    public void DrawnBlocksTakeTheShapeOfTheirKind()
    {
        WaveGenerator generator = scene.waveGenerator;
        Play(1, "topInput");
        RectTransform top = generator.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>();
        Assert.Equal(new Vector2(1, 0), top.pivot);
        Assert.Equal(sideGap + scene.waveFormMover.singleHeightDelta, top.sizeDelta.y, 3);

        // The second key within the threshold closes the single block and starts a simultaneous one.
        Play(1, "topInput", "bottomInput");
        Assert.Equal(1, scene.generatedBlockWrapper.childCount);
        RectTransform both = generator.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>();
        Assert.Equal(StaticConstants.WaveBlockType.simultaneous, generator.previousWaveBlockType);
        Assert.Equal(generator.simultaneousColor, both.GetComponent<Image>().color);
        Assert.Equal(new Vector2(1, 0.5f), both.pivot);
        Assert.Equal(2 * (sideGap + scene.waveFormMover.simultaneousHeightDelta), both.sizeDelta.y, 3);

        Play(1);
        Play(1, "bottomInput");
        RectTransform bottom = generator.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>();
        Assert.Equal(new Vector2(1, 1), bottom.pivot);
        Assert.Equal(sideGap + scene.waveFormMover.singleHeightDelta, bottom.sizeDelta.y, 3);
    }

    [Fact]
    public void NotesAreLaidOutByKind()
    {
        Play(1);
        WaveFormMover mover = scene.waveFormMover;
        float topY = mover.waveFormTopSide.position.y, bottomY = mover.waveFormBottomSide.position.y;
        Assert.Equal(0.041f * 720, mover.singleHeightDelta, 3);
        Assert.Equal(0.069f * 720, mover.simultaneousHeightDelta, 3);

        WaveFormMover.MusicBlock[] notes = mover.musicPatterns[0].musicBlocks;
        for (int i = 0; i < notes.Length; i++)
        {
            Vector3 position = notes[i].musicBlockTransform.position;
            Assert.Equal(notes[0].musicBlockTransform.position.x + 100 * i, position.x, 2);
            bool top = notes[i].waveBlockType == StaticConstants.WaveBlockType.top;
            Assert.Equal(top ? topY : bottomY, position.y, 3);
            Assert.Equal(top ? 0 : 1, notes[i].musicBlockRectTransform.pivot.y);
            if (notes[i].waveBlockType == StaticConstants.WaveBlockType.simultaneous)
            {
                // Its one child became the top-side half, beside it under the socket wrapper.
                Assert.Equal(0, notes[i].musicBlockTransform.childCount);
                bool hasTopHalf = false;
                for (int j = 0; j < scene.socketWrapper.childCount; j++)
                {
                    Vector3 half = scene.socketWrapper.GetChild(j).position;
                    hasTopHalf |= System.Math.Abs(half.x - position.x) < 0.01f && System.Math.Abs(half.y - topY) < 0.01f;
                }
                Assert.True(hasTopHalf);
            }
        }
    }

    [Fact]
    public void OnlyTheClosestNoteScoresAndTheFirstAndLastNeverDo()
    {
        WaveFormMover.MusicBlock[] notes = StartWithNotes(StaticConstants.WaveBlockType.top);
        notes[0].waveBlockType = StaticConstants.WaveBlockType.bottom;
        notes[5].waveBlockType = StaticConstants.WaveBlockType.bottom;
        notes[notes.Length - 1].waveBlockType = StaticConstants.WaveBlockType.bottom;

        // 800 frames let every note pass the start line, and end before the cycle does.
        Play(800, "bottomInput");
        // Note 5 is the closest for the hundred pixels around its left edge, 18 or 19 frames;
        // a frame's 20 points are its share of a second's 1200, so the sum is rounded.
        Assert.InRange(System.Math.Round(scene.waveFormMover.playerScore), 18 * 20, 19 * 20);
        Assert.Same(notes, scene.waveFormMover.musicPatterns[0].musicBlocks);

        // Above the band, bottom notes lie farther from the start line than top ones, so the
        // distances along the row rise and fall; each frame still scores the nearest note alone.
        scene = new Scene();
        RectTransform line = scene.waveFormMover.startLine as RectTransform;
        line.anchorMin = line.anchorMax = new Vector2(0.25f, 0.8f);
        notes = StartWithNotes(StaticConstants.WaveBlockType.bottom);
        notes[6].waveBlockType = StaticConstants.WaveBlockType.top;
        for (int frame = 0; frame < 400; frame++)
        {
            float score = scene.waveFormMover.playerScore;
            Play(1, "bottomInput");
            int nearest = 0;
            for (int i = 1; i < notes.Length; i++)
            {
                if ((notes[i].musicBlockTransform.position - line.position).sqrMagnitude < (notes[nearest].musicBlockTransform.position - line.position).sqrMagnitude)
                {
                    nearest = i;
                }
            }
            bool scores = nearest != 0 && nearest != notes.Length - 1 && notes[nearest].waveBlockType == StaticConstants.WaveBlockType.bottom;
            Assert.Equal(score + (scores ? 20 : 0), scene.waveFormMover.playerScore, 2);
        }
    }
}
