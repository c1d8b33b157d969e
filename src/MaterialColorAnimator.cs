/*
 * Holds serialized color-animation settings: a repeat count, a color property name, two swap
 * colors and an animation curve, each wrapped by a private property. CopyFrom copies them from
 * another instance. Awake calls StopAnimation, and StopAnimation, StartAnimation and the other
 * Unity callbacks have empty bodies.
 */
using UnityEngine;

// spine.cs 의 플래시 와 같기에 그냥 쓰지 말자.
public class MaterialColorAnimator : MonoBehaviour
{
    public enum ColorType
    {
        Ally,
        Opponent,

        /// <summary>
        /// MaxNum has the value 2, the count of entries before it.
        /// </summary>
        MaxNum
    }

    /// <summary>
    /// Colors are copied element by element into this object's own array, so rhs must have at least
    /// as many swap colors as this one. The curve is assigned by reference, so both animators share
    /// one AnimationCurve.
    /// </summary>
    public void CopyFrom(MaterialColorAnimator rhs)
    {
        repeatCount = rhs.repeatCount;

        colorName = rhs.colorName;
        for (int i = 0; i < swapColors.Length; ++i)
        {
            swapColors[i] = rhs.swapColors[i];
        }

        animationCurve = rhs.animationCurve;
    }

    [SerializeField] private int _repeatCount = -1;
    private int actualRepeatCount;
    private int repeatCount
    {
        get
        {
            return _repeatCount;
        }

        set
        {
            _repeatCount = value;
        }
    }

    [SerializeField] private string _colorName;
    private string colorName
    {
        get
        {
            return _colorName;
        }

        set
        {
            _colorName = value;
        }
    }

    /// <summary>
    /// Sized 2 by default, matching the two entries of ColorType before MaxNum.
    /// </summary>
    [SerializeField] private Color[] _swapColors = new Color[2];

    private Color orgColor;
    private Color swapColor;

    private float accumTime = -1.0f;

    [SerializeField] private AnimationCurve _animationCurve;
    private Color[] swapColors
    {
        get
        {
            return _swapColors;
        }

        set
        {
            _swapColors = value;
        }
    }
    private AnimationCurve animationCurve
    {
        get
        {
            return _animationCurve;
        }

        set
        {
            _animationCurve = value;
        }
    }

    void Awake()
    {
        StopAnimation();
    }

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
    }

    public void StartAnimation(ColorType colorType)
    {
    }

    public void StopAnimation()
    {
    }
}
