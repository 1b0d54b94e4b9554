using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds what the game's scene holds, all under one canvas of the Screen's size,
/// sets the public fields the scripts read as the scene would, and loads it into the engine.
/// Prefabs stay out of the scene; images are blank, colour only.
/// </summary>
public class Scene
{

    /// <summary>
    /// Root of the scene.
    /// </summary>
    public RectTransform canvas;

    /// <summary>
    /// The singleton that owns timing and tempo.
    /// </summary>
    public DGA dga;

    /// <summary>
    /// Draws the player's input at the start line.
    /// </summary>
    public WaveGenerator waveGenerator;

    /// <summary>
    /// Scrolls the notes and scores the input.
    /// </summary>
    public WaveFormMover waveFormMover;

    /// <summary>
    /// Images of the title, game over and background.
    /// </summary>
    public Image titleImage, gameOverImage, backgroundImage;

    /// <summary>
    /// Parents of the notes and of the drawn blocks that were let go.
    /// </summary>
    public RectTransform socketWrapper, generatedBlockWrapper;

    /// <summary>
    /// Builds the scene and loads it.
    /// </summary>
    public Scene()
    {
        canvas = Rect(null, 0, 0, 0, 0, Screen.width, Screen.height);
        canvas.pivot = new Vector2(0, 0);

        // DGA comes first, so it wakes before any script reads DGA.control.
        GameObject control = Rect(canvas, 0, 0, 0, 0, 0, 0).gameObject;
        dga = control.AddComponent<DGA>();
        dga.inputManager = control.AddComponent<InputManager>();
        dga.tempo = 2;
        dga.waveFormTransparancyColor = new Color(1, 1, 1, 0.3f);

        backgroundImage = Image(canvas, 0, 0, 1, 1, 0, new Color(0.1f, 0.1f, 0.2f, 1));
        VariateBackgroundColor background = backgroundImage.gameObject.AddComponent<VariateBackgroundColor>();
        background.fadeColors = new Color[] { new Color(0.2f, 0.1f, 0.3f, 1), new Color(0.1f, 0.3f, 0.3f, 1), new Color(0.3f, 0.2f, 0.1f, 1) };
        background.lerpTempoSpeed = 0.1f;

        // The wave form lies between the side lines, at 0.45 and 0.55 of the screen's height.
        RectTransform waveFormBackground = Image(canvas, 0, 0.45f, 1, 0.55f, 0, new Color(0, 0, 0, 1)).transform as RectTransform;
        Image topSide = Image(canvas, 0, 0.55f, 1, 0.55f, 2, new Color(1, 1, 1, 1));
        Image bottomSide = Image(canvas, 0, 0.45f, 1, 0.45f, 2, new Color(1, 1, 1, 1));

        // The start line, a quarter of the way across, draws the player's wave.
        Image startLine = Image(canvas, 0.25f, 0.5f, 0.25f, 0.5f, 0, new Color(1, 1, 1, 1));
        (startLine.transform as RectTransform).sizeDelta = new Vector2(2, Screen.height * 0.2f);
        waveGenerator = startLine.gameObject.AddComponent<WaveGenerator>();
        dga.waveGenerator = waveGenerator;
        waveGenerator.topColor = new Color(0.9f, 0.3f, 0.3f, 1);
        waveGenerator.bottomColor = new Color(0.3f, 0.3f, 0.9f, 1);
        waveGenerator.simultaneousColor = new Color(0.9f, 0.3f, 0.9f, 1);
        waveGenerator.topWaveLineImage = topSide;
        waveGenerator.bottomWaveLineImage = bottomSide;
        waveGenerator.waveFormBackgroundRectTransform = waveFormBackground;
        waveGenerator.waveFormTopRectTransform = topSide.transform as RectTransform;
        waveGenerator.waveFormBottomRectTransform = bottomSide.transform as RectTransform;
        waveGenerator.topPrefab = Prefab();
        waveGenerator.bottomPrefab = Prefab();
        waveGenerator.simultaneousPrefab = Prefab();
        waveGenerator.waveBlockWrapper = Rect(null, 0.5f, 0.5f, 0.5f, 0.5f, 0, 0).gameObject;
        waveGenerator.waveBlockWrapper.AddComponent<SpawnCleaner>().threshold = -20;

        // The wave form wrapper scrolls from the right edge; one note step is a hundred pixels
        // wide at 1280, as wide as a note, and it spans the screen's height like the side lines.
        RectTransform waveFormWrapper = Rect(canvas, 1, 0, 1, 0, Screen.width / 12.8f, Screen.height);
        waveFormWrapper.pivot = new Vector2(0, 0);
        socketWrapper = Rect(waveFormWrapper, 0, 0, 1, 1, 0, 0);
        generatedBlockWrapper = Rect(waveFormWrapper, 0, 0, 1, 1, 0, 0);
        waveGenerator.generatedBlockWrapper = generatedBlockWrapper;

        waveFormMover = waveFormWrapper.gameObject.AddComponent<WaveFormMover>();
        waveGenerator.waveFormMover = waveFormMover;
        waveFormMover.musicPatterns = new WaveFormMover.SingleMusicPattern[] { new WaveFormMover.SingleMusicPattern() };
        waveFormMover.patternSize = 32;
        waveFormMover.minNoteStep = 1;
        waveFormMover.singleBlockPrefab = Prefab();
        waveFormMover.simultaneousBlockPrefab = Prefab();
        Prefab().transform.SetParent(waveFormMover.simultaneousBlockPrefab.transform, false);
        waveFormMover.waveFormWrapperTransform = waveFormWrapper;
        waveFormMover.waveFormWrapper = waveFormWrapper;
        waveFormMover.waveFormSocketWrapper = socketWrapper;
        waveFormMover.yOffset = 0.55f;
        waveFormMover.simultaneousYOffset = 0.45f;
        waveFormMover.waveFormTopSide = waveGenerator.waveFormTopRectTransform;
        waveFormMover.waveFormBottomSide = waveGenerator.waveFormBottomRectTransform;
        waveFormMover.waveGenerator = waveGenerator;
        waveFormMover.startLine = startLine.transform;

        titleImage = Image(canvas, 0, 0, 1, 1, 0, new Color(1, 1, 1, 1));
        titleImage.gameObject.AddComponent<TitleControl>();
        gameOverImage = Image(canvas, 0, 0, 1, 1, 0, new Color(0.5f, 0, 0, 0));
        waveFormMover.gameOverControl = gameOverImage.gameObject.AddComponent<GameOverControl>();
        waveFormMover.scoreText = Rect(canvas, 0.05f, 0.95f, 0.05f, 0.95f, 200, 40).gameObject.AddComponent<Text>();
        waveFormMover.scoreText.text = " 0";
        waveFormMover.lifeScoreText = Rect(canvas, 0.95f, 0.95f, 0.95f, 0.95f, 200, 40).gameObject.AddComponent<Text>();

        Engine.Load(canvas.gameObject);
    }

    /// <summary>
    /// Makes a UI object under a parent, or a root where there is none, between two anchors.
    /// </summary>
    private static RectTransform Rect(Transform parent, float minX, float minY, float maxX, float maxY, float width, float height)
    {
        RectTransform rect = new GameObject().GetComponent<RectTransform>();
        if (parent != null)
        {
            rect.SetParent(parent, false);
        }
        rect.anchorMin = new Vector2(minX, minY);
        rect.anchorMax = new Vector2(maxX, maxY);
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    /// <summary>
    /// Makes a white blank image outside the scene, for a prefab.
    /// </summary>
    private static GameObject Prefab()
    {
        return Image(null, 0, 0, 0, 0, 0, new Color(1, 1, 1, 1)).gameObject;
    }

    /// <summary>
    /// Makes a blank image of a colour, a thickness added to the span between its anchors.
    /// </summary>
    private static Image Image(Transform parent, float minX, float minY, float maxX, float maxY, float thickness, Color color)
    {
        Image image = Rect(parent, minX, minY, maxX, maxY, 0, thickness).gameObject.AddComponent<Image>();
        image.color = color;
        return image;
    }
}
