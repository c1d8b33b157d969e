/*
 * Flashes a renderer's main texture between its original texture and one swap texture chosen by
 * damage type. StartAnimation enables the component and primes the timer so the first Update swaps
 * at once. Each later swap waits swapTime and counts down repeatCount toggles, and StopAnimation
 * then restores the original texture and disables the component. A negative repeat count keeps
 * toggling until StopAnimation is called.
 */
using UnityEngine;


public class TextureSwapAnimator : MonoBehaviour
{
    [SerializeField]
    private int _repeatCount = -1;
    private int repeatCount{
        get { return _repeatCount; }
        set { _repeatCount = value; }
    }
    [SerializeField]
    private float _swapTime;
    private float swapTime{
        get { return _swapTime; }
        set { _swapTime = value; }
    }
    [SerializeField]
    private Texture[] _swapTextures = new Texture[8];
    private Texture[] swapTextures{
        get { return _swapTextures; }
        set { _swapTextures = value; }
    }

    public void CopyFrom(TextureSwapAnimator rhs) 
    {
        repeatCount = rhs.repeatCount;
        swapTime = rhs.swapTime;
        // Copies only up to the shorter of the two arrays, and this component's array keeps its
        // own length.
        for (int i = 0; i < _swapTextures.Length; i++)
        {
            if (i >= rhs.swapTextures.Length)
                continue;
            swapTextures[i] = rhs.swapTextures[i];
        }
    }

    private int actualRepeatCount = 0;
    private float accumTime = -1f;
    private Texture orgTexture;
    private int curTextureIndex = 0;

    void Awake()
    {
        // The original texture is captured once, here, and later swaps return to it.
        if (renderer != null)
            orgTexture = renderer.material.mainTexture;

        StopAnimation();
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void OnDestroy()
    {
    }

    void Update()
    {
        if (renderer == null)
            return;

        // actualRepeatCount 0 and accumTime −1 are the idle state set by StopAnimation.
        if (actualRepeatCount == 0 || Global.IsInvalidValue(accumTime)){
            return;
        }

        accumTime += Time.deltaTime;

        if (accumTime >= swapTime)
        {
            // Toggles between the two textures, so a repeat count of 2 shows the swap texture and
            // then the original before stopping.
            renderer.material.mainTexture = (renderer.material.mainTexture == orgTexture) ? swapTextures[curTextureIndex] : orgTexture;

            accumTime = 0.0f;
            if (actualRepeatCount > 0)
            {
                actualRepeatCount--;
                if (actualRepeatCount == 0)
                {
                    StopAnimation();
                }
            }
        }
    }

    public void StartAnimation(DamageType damageType = DamageType.Normal)
    {
        this.enabled = true;
        actualRepeatCount = repeatCount;
        // Starting at swapTime makes the first Update swap immediately.
        accumTime = swapTime;
        // The damage type's numeric value indexes swapTextures, so it must be below the array's
        // length, which is 8 by default.
        curTextureIndex = (byte)damageType;
    }
    public void StopAnimation()
    {
        enabled = false;
        actualRepeatCount = 0;
        accumTime = -1f;
        if (renderer != null)
            renderer.material.mainTexture = orgTexture;
    }
}
