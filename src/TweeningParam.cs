/*
 * Defines the Hashtable of tween parameters that each parameter component provides, plus a scale
 * variant that stores one float under a configurable key.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public abstract class TweeningParam : GameBehaviour
{
    public abstract Hashtable parameters { get; }
}

/// <summary>
/// 스케일용
/// </summary>
public class TweeningScaleParam : TweeningParam
{
    [UnityEngine.SerializeField]
    private string _keyScale;
    [UnityEngine.SerializeField]
    private float _scaleValue;

    public string keyScale
    {
        get { return _keyScale; }
        set { _keyScale = value; }
    }

    public float scaleValue
    {
        get { return _scaleValue; }
        set { _scaleValue = value; }
    }

    public override Hashtable parameters
    {
        get
        {
            Hashtable hs = new Hashtable();

            // The float is boxed into the table; Hashtable.Add throws if keyScale is null.
            object value = scaleValue;
            hs.Add(keyScale, value);

            return hs;
        }
    }
}
