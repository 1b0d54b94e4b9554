using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls the note blocks past the start line, regenerates them each cycle and scores input
/// against the closest note.
/// </summary>
public class WaveFormMover : MonoBehaviour
{

    /// <summary>
    /// Holds the patterns that are going to be used next cycling an array.
    /// </summary>
    [System.Serializable]
    public class SingleMusicPattern
    {
        public MusicBlock[] musicBlocks;
    }

    /// <summary>
    /// Holds the timing data of a block and controls the block settings at the Initialize() method.
    /// </summary>
    [System.Serializable]
    public class MusicBlock
    {

        /// <summary>
        /// Stores the start time of a block.
        /// </summary>
        public float relativeStartTime;

        /// <summary>
        /// Stores the end time of a block.
        /// </summary>
        public float relativeEndTime;

        /// <summary>
        /// Stores the type of a block.
        /// </summary>
        public StaticConstants.WaveBlockType waveBlockType;

        /// <summary>
        /// Stores the prefab used for a block.
        /// </summary>
        [HideInInspector]
        public GameObject blockPrefab;

        /// <summary>
        /// Holds the temporary height of a block, that is switched in class commands.
        /// </summary>
        [HideInInspector]
        public float yOffset;

        /// <summary>
        /// Keeps reference.
        /// </summary>
        [HideInInspector]
        public GameObject musicBlock;

        /// <summary>
        /// Keeps reference of the each game object's own transform component.
        /// </summary> 
        [HideInInspector]
        public Transform musicBlockTransform;

        /// <summary>
        /// Keeps reference of the each game object's own rect transform component.
        /// </summary>
        [HideInInspector]
        public RectTransform musicBlockRectTransform;

        /// <summary>
        /// Keeps reference of the each game object's own image component.
        /// </summary>
        [HideInInspector]
        public Image musicBlockImage;

        /// <summary>
        /// Calculates and hold the width of the block by its time.
        /// </summary>
        [HideInInspector]
        public float deltaCoefficient;

        /// <summary>
        /// Setups each block with its own timing and height data.
        /// </summary>
        public void Initialize(ref GameObject singleBlockPrefab, ref GameObject simultaneousBlockPrefab, ref float minNoteStep, ref float defaultBlockWidth, ref Transform waveFormSocketWrapper, ref float yOffset, ref float simultaneousYOffset, Color waveFormTransparancyColor, ref RectTransform waveFormTopSide, ref RectTransform waveFormBottomSide)
        {

            // Block width in note steps, e.g. start 3 and end 4 gives 1.
            deltaCoefficient = relativeEndTime - relativeStartTime;
            this.yOffset = yOffset;

            float pivotY, blockYsize;

            switch (waveBlockType)
            {
                case StaticConstants.WaveBlockType.bottom:
                    // Bottom blocks hang from the bottom side with a top pivot; top blocks sit on
                    // the top side with a bottom pivot.
                    this.yOffset = waveFormBottomSide.anchorMin.y;
                    blockPrefab = singleBlockPrefab;
                    pivotY = 1;
                    blockYsize = 0.041f;
                    break;
                case StaticConstants.WaveBlockType.simultaneous:
                    this.yOffset = waveFormBottomSide.anchorMin.y;
                    blockPrefab = simultaneousBlockPrefab;
                    pivotY = 1;
                    // Simultaneous blocks are taller, 0.069 of screen height against 0.041.
                    blockYsize = 0.069f;
                    break;
                default:
                    blockPrefab = singleBlockPrefab;
                    this.yOffset = waveFormTopSide.anchorMin.y;
                    pivotY = 0;
                    blockYsize = 0.041f;
                    break;
            }

            musicBlock = Instantiate(blockPrefab);
            musicBlockTransform = musicBlock.transform;
            // Keeps world position when parented under the socket wrapper.
            musicBlockTransform.SetParent(waveFormSocketWrapper, true);
            musicBlockRectTransform = musicBlockTransform.GetComponent<RectTransform>();
            musicBlockImage = musicBlockRectTransform.GetComponent<Image>();
            musicBlockImage.color = waveFormTransparancyColor;

            float xBlockSizeDifferenceToWave = 0.625f;
            musicBlockRectTransform.pivot = new Vector2(0, pivotY);
            // Width is step length times default width times 0.625; height is a fixed share of
            // screen height.
            musicBlockRectTransform.sizeDelta = new Vector2(deltaCoefficient * defaultBlockWidth * xBlockSizeDifferenceToWave, Screen.height * blockYsize);
            musicBlockRectTransform.anchoredPosition = new Vector2(0, 0);
            // The x anchor is start time times minNoteStep, so a block's horizontal place within
            // the wrapper follows its start time.
            Vector2 anchorPosition = new Vector2(minNoteStep * relativeStartTime, this.yOffset);
            musicBlockRectTransform.anchorMin = anchorPosition;
            musicBlockRectTransform.anchorMax = anchorPosition;

            if (waveBlockType == StaticConstants.WaveBlockType.simultaneous)
            {

                // The simultaneous prefab is expected to hold a child that becomes the matching
                // block on the top side, with an upward pivot.
                Transform topBlockTransform = musicBlockTransform.GetChild(0);
                // The child is moved under the socket wrapper so it is positioned apart from its
                // parent block.
                topBlockTransform.SetParent(waveFormSocketWrapper, true);
                RectTransform topBlockRectTransform = topBlockTransform.GetComponent<RectTransform>();
                Image topBlockImage = topBlockTransform.GetComponent<Image>();
                topBlockImage.color = waveFormTransparancyColor;

                topBlockRectTransform.pivot = new Vector2(0, 0);
                topBlockRectTransform.sizeDelta = new Vector2(deltaCoefficient * defaultBlockWidth * xBlockSizeDifferenceToWave, Screen.height * blockYsize);
                topBlockRectTransform.anchoredPosition = new Vector2(0, 0);
                anchorPosition = new Vector2(minNoteStep * relativeStartTime, waveFormTopSide.anchorMin.y);
                topBlockRectTransform.anchorMin = anchorPosition;
                topBlockRectTransform.anchorMax = anchorPosition;
            }
        }

    }

    /// <summary>
    /// Holds the gameover control singletone for gameover condition.
    /// </summary>
    public GameOverControl gameOverControl;

    /// <summary>
    /// Holds music block patterns of the game.
    /// </summary>
    public SingleMusicPattern[] musicPatterns;

    /// <summary>
    /// Holds the object that is used for single type block in class Initalize() method.
    /// </summary>
    public GameObject singleBlockPrefab;

    /// <summary>
    /// Holds the object that is used for simultaneous type block in class Initalize() method.
    /// </summary>
    public GameObject simultaneousBlockPrefab;

    /// <summary>
    /// Stores the minimum note step.
    /// </summary>
    public float minNoteStep;

    /// <summary>
    /// Stores reference to the wave form wrapper transform.
    /// </summary>
    public Transform waveFormWrapperTransform;

    /// <summary>
    /// Stores reference to the rect transform component of waveFormWrapper game object.
    /// </summary>
    private RectTransform waveFormWrapperRectTranform;

    /// <summary>
    /// Keeps reference.
    /// </summary>
    public Transform waveFormWrapper;

    /// <summary>
    /// Stores reference to the parent of the music blocks.
    /// </summary>
    public Transform waveFormSocketWrapper;

    /// <summary>
    /// Holds the y offset for single blocks.
    /// </summary>
    public float yOffset;

    /// <summary>
    /// Holds the y offset for simultaneous blocks.
    /// </summary>
    public float simultaneousYOffset;

    /// <summary>
    /// Stores x offset for the wave form.
    /// </summary>
    private float xPosition;

    /// <summary>
    /// Stores the y offset for the wave form.
    /// </summary>
    private float yPosition;

    /// <summary>
    /// Stores the start y offset for the wave form.
    /// </summary>
    private float originalYPosition;

    /// <summary>
    /// Holds the actual span of the block width on screen.
    /// </summary>
    private float defaultBlockWidth;

    /// <summary>
    /// Stores the rect transform component of WaveFormTopSide game object.
    /// </summary>
    public RectTransform waveFormTopSide;

    /// <summary>
    /// Stores the rect transform component of WaveFormBottomSide game object.
    /// </summary>
    public RectTransform waveFormBottomSide;

    /// <summary>
    /// Stores the height difference between a simulatenous type block and another type of block.
    /// </summary>
    [HideInInspector]
    public float simultaneousHeightDelta;

    /// <summary>
    /// Stores the height difference between a single type of block and another type of block.
    /// </summary>
    [HideInInspector]
    public float singleHeightDelta;

    /// <summary>
    /// Holds the reference of the game object that contols block generation mechanism.
    /// </summary>
    public WaveGenerator waveGenerator;

    /// <summary>
    /// Stores player score.
    /// </summary>
    [HideInInspector]
    public float playerScore;

    /// <summary>
    /// Stores reference to the score text.
    /// </summary>
    public Text scoreText;

    /// <summary>
    /// Stores reference to the life text.
    /// </summary>
    public Text lifeScoreText;

    /// <summary>
    /// Holds the score calculating coefficient, per second.
    /// </summary>
    private float singleScoreStep = 600;

    /// <summary>
    /// Stores player life score.
    /// </summary>
    public float lifeScore = 1000;

    /// <summary>
    /// Holds the life score calculating coefficient, per second.
    /// </summary>
    private float singleLifeScoreStep = 60;


    /// <summary>
    /// Stores the index of the closest note to the start line object.
    /// </summary>
    private int closestNoteIndex;

    /// <summary>
    /// The transform component of the start line game object.
    /// </summary>
    public Transform startLine;

    /// <summary>
    /// Holds the number of blocks that is going to be generated per loop.
    /// </summary>
    public int patternSize = 100;

    /// <summary>
    /// Prepares the wave form before the game starts.
    /// </summary>
    public void Initialize()
    {

        // Sets up the blocks of every pattern and the height deltas that WaveGenerator reads.
        waveFormWrapperRectTranform = waveFormWrapperTransform.GetComponent<RectTransform>();

        originalYPosition = waveFormWrapperRectTranform.anchorMin.y;
        yPosition = originalYPosition;
        xPosition = 1;

        // Same 1280 pixel width reference as the tempo scaling in DGA.
        defaultBlockWidth = minNoteStep * DGA.control.scaleToMovementSlowDown * (Screen.width / 1280f);

        for (int i = 0; i < musicPatterns.Length; i++)
        {

            for (int j = 0; j < musicPatterns[i].musicBlocks.Length; j++)
            {
                musicPatterns[i].musicBlocks[j].Initialize(ref singleBlockPrefab, ref simultaneousBlockPrefab, ref minNoteStep, ref defaultBlockWidth, ref waveFormSocketWrapper, ref yOffset, ref simultaneousYOffset, DGA.control.waveFormTransparancyColor, ref waveFormTopSide, ref waveFormBottomSide);
            }

        }

        // Takes the height from the last simultaneous block in pattern 0; if there is none, the
        // old value stays.
        for (int k = musicPatterns[0].musicBlocks.Length - 1; k >= 0; k--)
        {
            MusicBlock singleMusicBlock = musicPatterns[0].musicBlocks[k];
            if (singleMusicBlock.waveBlockType == StaticConstants.WaveBlockType.simultaneous)
            {
                simultaneousHeightDelta = singleMusicBlock.musicBlockRectTransform.sizeDelta.y;
                break;
            }
        }

        // Takes the single-block height from the last top or bottom block in the same way.
        for (int k = musicPatterns[0].musicBlocks.Length - 1; k >= 0; k--)
        {
            MusicBlock singleMusicBlock = musicPatterns[0].musicBlocks[k];
            if (singleMusicBlock.waveBlockType == StaticConstants.WaveBlockType.top || singleMusicBlock.waveBlockType == StaticConstants.WaveBlockType.bottom)
            {
                singleHeightDelta = singleMusicBlock.musicBlockRectTransform.sizeDelta.y;
                break;
            }
        }


    }

    /// <summary>
    /// Controller of wave form journey and cycle.
    /// </summary>
    private void MoveWaveForm()
    {

        // The wrapper scrolls left from x anchor 1 to -2.4, then the cycle restarts.
        if (xPosition > -2.4f)
        {
            Vector2 newAnchor = new Vector2(xPosition, yPosition);
            waveFormWrapperRectTranform.anchorMin = newAnchor;
            waveFormWrapperRectTranform.anchorMax = newAnchor;
            // Multiplying by 1280/width cancels the screen scaling already in tempo, so the anchor
            // speed does not change with screen width.
            xPosition -= DGA.control.clampedDeltaTime * DGA.control.tempo * 0.125f * (1280f / Screen.width);
        }
        else
        {
            xPosition = 1;
            yPosition = originalYPosition;

            // Children are destroyed from the end so removing one does not shift indexes still to
            // be visited.
            for (int i = waveFormSocketWrapper.childCount - 1; i >= 0; i--)
            {
                Destroy(waveFormSocketWrapper.GetChild(i).gameObject);
            }

            // Destroy takes effect at the end of the frame, so the old blocks are still present
            // while the new ones are made.
            GenerateWaveform();

        }

    }

    /// <summary>
    /// Finds the music block closest to the start line.
    /// </summary>
    private void DetectActiveNote()
    {
        // Index of the block nearest the start line; it only moves to i when block i is nearer
        // than the nearest so far.
        closestNoteIndex = 0;
        for (int i = 1; i < musicPatterns[0].musicBlocks.Length; i++)
        {

            Vector3 currentBlockPosition = musicPatterns[0].musicBlocks[i].musicBlockTransform.position;
            Vector3 closestBlockPosition = musicPatterns[0].musicBlocks[closestNoteIndex].musicBlockTransform.position;
            Vector3 startLinePosition = startLine.position;

            if ((currentBlockPosition - startLinePosition).sqrMagnitude < (closestBlockPosition - startLinePosition).sqrMagnitude)
            {
                closestNoteIndex = i;
            }

        }
    }

    /// <summary>
    /// Updates game state.
    /// </summary>
    public void Update()
    {
        if (DGA.control.gameStarted)
        {
            MoveWaveForm();
            DetectActiveNote();

            // The first and last blocks are skipped, so no score is counted while the closest note
            // is at either end.
            if (closestNoteIndex != 0 && closestNoteIndex != musicPatterns[0].musicBlocks.Length - 1)
            {
                CalculatePlayerScore();
            }
        }

    }

    /// <summary>
    /// Controller of player's score and life score calculation.
    /// </summary>
    private void CalculatePlayerScore()
    {

        // A matching note adds 1200 score a second; a mismatch adds nothing.
        playerScore += DGA.control.clampedDeltaTime * singleScoreStep * ((musicPatterns[0].musicBlocks[closestNoteIndex].waveBlockType != waveGenerator.previousWaveBlockType) ? 0 : 2);
        playerScore = Mathf.Clamp(playerScore, 0, 2000000);
        // A match gains 66 life a second and a mismatch loses 48, so from 1000 a steady
        // mismatch lasts about 21 seconds.
        lifeScore += DGA.control.clampedDeltaTime * singleLifeScoreStep * ((musicPatterns[0].musicBlocks[closestNoteIndex].waveBlockType != waveGenerator.previousWaveBlockType) ? -0.8f : 1.1f);
        lifeScore = Mathf.Clamp(lifeScore, 0, 2000000);

        scoreText.text = " " + Mathf.FloorToInt(playerScore).ToString();
        lifeScoreText.text = " " + Mathf.FloorToInt(lifeScore).ToString();

        // Below approximationFloat counts as zero life; StartFade is then called every frame,
        // which only keeps the fade running.
        if (lifeScore < StaticConstants.approximationFloat)
        {
            gameOverControl.StartFade();
        }


    }

    /// <summary>
    /// Setups player score and life score as start of the game duration.
    /// </summary>
    public void Start()
    {

        playerScore = 0;
        lifeScoreText.text = " " + Mathf.FloorToInt(lifeScore).ToString();


        GenerateWaveform();
    }

    private void GenerateWaveform()
    {
        // Replaces pattern 0 with patternSize fresh blocks, one step each, at consecutive start
        // times.
        musicPatterns[0].musicBlocks = new MusicBlock[patternSize];

        for (int i = patternSize - 1; i >= 0; i--)
        {
            musicPatterns[0].musicBlocks[i] = new MusicBlock();
            MusicBlock thisNote = musicPatterns[0].musicBlocks[i];
            thisNote.relativeStartTime = i;
            thisNote.relativeEndTime = i + 1;
            // Random.Range can return 3, so the clamp keeps the case between 0 and 2.
            switch (Mathf.FloorToInt(Mathf.Clamp(Random.Range(0f, 3f), 0, 2)))
            {
                case 0:
                    thisNote.waveBlockType = StaticConstants.WaveBlockType.top;
                    break;
                case 1:
                    thisNote.waveBlockType = StaticConstants.WaveBlockType.bottom;
                    break;
                case 2:
                    thisNote.waveBlockType = StaticConstants.WaveBlockType.simultaneous;
                    break;
            }
        }

        // Initialize sets up every pattern, not just the new one.
        Initialize();
    }
}
