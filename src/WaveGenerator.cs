using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws the player's input as a growing block for each held key or key pair.
/// </summary>
public class WaveGenerator : MonoBehaviour
{

    /// <summary>
    /// Holds the temporary information of a single to be generated block.
    /// </summary>
    private class WaveBlock
    {

        /// <summary>
        /// Holds reference.
        /// </summary>
        private GameObject wrapper;

        /// <summary>
        /// Holds reference.
        /// </summary>
        private GameObject block;

        /// <summary>
        /// Keeps reference of the each game object's own transform component.
        /// </summary>    
        [HideInInspector]
        public Transform wrapperTransform;

        /// <summary>
        /// Keeps reference of the each game object's own transform component.
        /// </summary>    
        private Transform blockTransform;

        /// <summary>
        /// Keeps reference of the each game object's rect transform component.
        /// </summary>
        private RectTransform blockRectTransform;

        /// <summary>
        /// Keeps reference of the each game object's own image component.
        /// </summary>
        private Image blockImage;

        /// <summary>
        /// Keeps reference to the top and bottom metters of a view.
        /// </summary>
        private RectTransform waveFormTopRectTransform, waveFormBottomRectTransform;

        /// <summary>
        /// Stores the type of the block.
        /// </summary>
        private StaticConstants.WaveBlockType waveBlockType;

        /// <summary>
        /// Stores reference to the rect transform component of a wave block wrapper.
        /// </summary>
        private RectTransform waveWrapperRectTransform;

        /// <summary>
        /// Controls the starting point of the blocks.
        /// </summary>
        private float xSize;

        /// <summary>
        /// Getting reference of components.
        /// </summary>
        public WaveBlock(ref GameObject prefab, ref Transform waveWrapper, ref GameObject waveBlockWrapper, ref float scaleToMovementSlowDown, ref RectTransform waveFormTopRectTransform, ref RectTransform waveFormBottomRectTransform, ref StaticConstants.WaveBlockType waveBlockType)
        {

            this.waveBlockType = waveBlockType;
            this.waveFormTopRectTransform = waveFormTopRectTransform;
            this.waveFormBottomRectTransform = waveFormBottomRectTransform;

            wrapper = Instantiate(waveBlockWrapper);
            wrapperTransform = wrapper.transform;
            waveWrapperRectTransform = wrapper.transform.GetComponent<RectTransform>();
            wrapperTransform.SetParent(waveWrapper, true);
            // The wrapper starts at zero size and position under the wave wrapper.
            waveWrapperRectTransform.sizeDelta = new Vector2(0, 0);
            waveWrapperRectTransform.anchoredPosition = new Vector3(0, 0, 0);


            block = Instantiate(prefab);
            blockTransform = block.transform;
            blockTransform.SetParent(wrapperTransform, true);
            blockRectTransform = blockTransform.GetComponent<RectTransform>();
            blockRectTransform.anchoredPosition = new Vector2(0, 0);
            blockImage = blockTransform.GetComponent<Image>();
            blockRectTransform.sizeDelta = new Vector2(0, 0);


        }

        /// <summary>
        /// Places block to wave front according to block type.
        /// </summary>
        public void PlaceWaveBlock(ref float blockHeightDelta)
        {

            blockRectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            blockRectTransform.anchorMax = new Vector2(0.5f, 0.5f);

            if (waveBlockType == StaticConstants.WaveBlockType.top)
            {
                blockRectTransform.pivot = new Vector2(1, 0);
                // Height spans the world-space gap between the two side lines plus the block
                // height delta.
                blockRectTransform.sizeDelta = new Vector2(0, waveFormTopRectTransform.transform.position.y - waveFormBottomRectTransform.transform.position.y + blockHeightDelta);
            }
            else if (waveBlockType == StaticConstants.WaveBlockType.bottom)
            {
                blockRectTransform.pivot = new Vector2(1, 1);
                blockRectTransform.sizeDelta = new Vector2(0, waveFormTopRectTransform.transform.position.y - waveFormBottomRectTransform.transform.position.y + blockHeightDelta);
            }
            else
            {
                blockRectTransform.pivot = new Vector2(1, 0.5f);
                // A simultaneous block is centred and covers twice the gap and twice the delta,
                // reaching both sides.
                blockRectTransform.sizeDelta = new Vector2(0, blockHeightDelta * 2 + (waveFormTopRectTransform.transform.position.y - waveFormBottomRectTransform.transform.position.y) * 2);
            }

        }

        /// <summary>
        /// Colors wave front.
        /// </summary>
        public void ColorWaveBlock(Color blockColor)
        {
            blockImage.color = blockColor;
        }

        /// <summary>
        /// Extends wave front along x axis.
        /// </summary>
        public void GrowWaveBlock(float growSpeed)
        {
            // Width is set before being increased, so the new growth shows one frame later.
            blockRectTransform.sizeDelta = new Vector2(xSize, blockRectTransform.sizeDelta.y);
            xSize += growSpeed;
        }

    }

    /// <summary>
    /// Stores reference to the object of each type of blocks.
    /// </summary>
    public GameObject topPrefab;

    /// <summary>
    /// Stores reference to the object of each type of blocks.
    /// </summary>
    public GameObject bottomPrefab;

    /// <summary>
    /// Stores reference to the object of each type of blocks.
    /// </summary>
    public GameObject simultaneousPrefab;

    /// <summary>
    /// Holds the reference of the game object that will contain the generated waves.
    /// </summary>
    public GameObject waveBlockWrapper;

    /// <summary>
    /// Holds the reference to the color of the wave front.
    /// </summary>
    public Color simultaneousColor, topColor, bottomColor;

    /// <summary>
    /// Holds the reference to the Image component of two borders of wave front.
    /// </summary>
    public Image topWaveLineImage, bottomWaveLineImage;

    /// <summary>
    /// Stores reference to the wave form images of top and bottom.
    /// </summary>
    public RectTransform waveFormBackgroundRectTransform, waveFormTopRectTransform, waveFormBottomRectTransform;

    /// <summary>
    /// Stores the image component of a wave form image.
    /// </summary>
    private Image waveFormBackgroundImage;

    /// <summary>
    /// Stores reference to the parent of generted gameobjects.
    /// </summary>
    public Transform generatedBlockWrapper;

    /// <summary>
    /// Keeps reference to the wave block creator socket.
    /// </summary>
    private Transform waveWrapper;

    /// <summary>
    /// Stores reference to the reference wave block.
    /// </summary>
    private WaveBlock currentWaveBlock;

    /// <summary>
    /// Tells if input is active.
    /// </summary>
    private bool currentInputActive;

    /// <summary>
    /// Stores the type of the previous block.
    /// </summary>
    [HideInInspector]
    public StaticConstants.WaveBlockType previousWaveBlockType;

    /// <summary>
    /// Reference to the wave form mover component.
    /// </summary>
    public WaveFormMover waveFormMover;

    /// <summary>
    /// Getting references and setting colors.
    /// </summary>
    public void Initialize()
    {
        waveWrapper = transform;
        topWaveLineImage.color = topColor;
        bottomWaveLineImage.color = bottomColor;
    }

    /// <summary>
    /// Setting the wave form.
    /// </summary>
    void Start()
    {
        waveFormBackgroundImage = waveFormBackgroundRectTransform.GetComponent<Image>();
        waveFormBackgroundImage.color = DGA.control.waveFormTransparancyColor;
    }
    
    /// <summary>
    /// Controller of the generation mechanism referencing the state of input and wave form.
    /// </summary>
    private void ManageBlockGeneration(ref GameObject prefab, ref float blockHeightDelta, StaticConstants.WaveBlockType waveBlockType)
    {
        if(currentInputActive)
        {

            // Switching from a single key to both keys closes the current block and starts a new
            // one.
            if(previousWaveBlockType != StaticConstants.WaveBlockType.simultaneous && DGA.control.inputManager.simultaneousInputActive)
            {
                SetCurrentBlockForHistory();
                StartANewBlock(ref prefab, ref blockHeightDelta, ref waveBlockType);
            }           
            else if ((previousWaveBlockType == StaticConstants.WaveBlockType.simultaneous && DGA.control.inputManager.simultaneousInputActive) || 
                (previousWaveBlockType == StaticConstants.WaveBlockType.top && DGA.control.inputManager.topInputActive) || 
                (previousWaveBlockType == StaticConstants.WaveBlockType.bottom && DGA.control.inputManager.bottomInputActive))
                currentWaveBlock.GrowWaveBlock(DGA.control.tempo * DGA.control.clampedDeltaTime * DGA.control.scaleToMovementSlowDown);
            else
            {
                // Any other change of input closes the block and starts one of the new type.
                SetCurrentBlockForHistory();
                StartANewBlock(ref prefab, ref blockHeightDelta, ref waveBlockType);
            }
            
        }
        else
            StartANewBlock(ref prefab, ref blockHeightDelta, ref waveBlockType);

    }

    /// <summary>
    /// Places a new block to wave front.
    /// </summary>
    private void StartANewBlock(ref GameObject prefab, ref float blockHeightDelta, ref StaticConstants.WaveBlockType waveBlockType)
    {
        
        currentWaveBlock = new WaveBlock(ref prefab, ref waveWrapper, ref waveBlockWrapper, ref DGA.control.scaleToMovementSlowDown, ref waveFormTopRectTransform, ref waveFormBottomRectTransform, ref waveBlockType);
        currentWaveBlock.PlaceWaveBlock(ref blockHeightDelta);
        // Marks that a block is active so the next frames grow it instead of starting another.
        currentInputActive = true;

        // Colour and previous type follow the live input, checked in the same order as Update.
        if (DGA.control.inputManager.simultaneousInputActive)
        {
            previousWaveBlockType = StaticConstants.WaveBlockType.simultaneous;
            currentWaveBlock.ColorWaveBlock(simultaneousColor);
        }
        else
        {

            if (DGA.control.inputManager.topInputActive)
            {
                previousWaveBlockType = StaticConstants.WaveBlockType.top;
                currentWaveBlock.ColorWaveBlock(topColor);
            }
            else if (DGA.control.inputManager.bottomInputActive)
            {
                previousWaveBlockType = StaticConstants.WaveBlockType.bottom;
                currentWaveBlock.ColorWaveBlock(bottomColor);
            }
        }
    }

    /// <summary>
    /// Sets wave block form.
    /// </summary>
    private void SetCurrentBlockForHistory()
    {
        // Resetting to none forces ManageBlockGeneration to start a new block next time.
        previousWaveBlockType = StaticConstants.WaveBlockType.none;
        if(currentWaveBlock != null && currentWaveBlock.wrapperTransform != null)
            currentWaveBlock.wrapperTransform.SetParent(generatedBlockWrapper, true);
    }

    /// <summary>
    /// Determines wave block type to be generated according to input state.
    /// </summary>
    private void Update()
    {
        // Simultaneous input is checked first because top and bottom are also active while it
        // holds.
        if (DGA.control.inputManager.simultaneousInputActive)
        {
            ManageBlockGeneration(ref simultaneousPrefab, ref waveFormMover.simultaneousHeightDelta, StaticConstants.WaveBlockType.simultaneous);
        }
        else if (DGA.control.inputManager.topInputActive)
        {
            ManageBlockGeneration(ref topPrefab, ref waveFormMover.singleHeightDelta, StaticConstants.WaveBlockType.top);
        }
        else if (DGA.control.inputManager.bottomInputActive)
        {
            ManageBlockGeneration(ref bottomPrefab, ref waveFormMover.singleHeightDelta, StaticConstants.WaveBlockType.bottom);
        }
        else
        {
            // With no key held, the current block is closed and the next press starts a fresh one.
            currentInputActive = false;
            SetCurrentBlockForHistory();
        }
    }
    
}
