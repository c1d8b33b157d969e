/*
 * Holds serialized settings for a soul gear template: a mode, an outline value and scale for
 * in-game use, and another pair for GUI use. Each is exposed through a plain get/set property with
 * no checks.
 */
using UnityEngine;

public class SoulGearTemplate : MonoBehaviour 
{
    /// <summary>
    /// Private but serialized, so Unity saves these and shows them in the inspector.
    /// </summary>
    [SerializeField]
    private SoulGearTemplateMode _templateMode;

    [SerializeField]
    private float _inGameOutLine;

    [SerializeField]
    private float _inGameOutLineScale;

    [SerializeField]
    private float _guiOutLine;

    [SerializeField]
    private float _guiOutLineScale;


    public SoulGearTemplateMode templateMode
    {
        get { return _templateMode; }
        set { _templateMode = value; }
    }

    public float inGameOutLine
    {
        get { return _inGameOutLine; }
        set { _inGameOutLine = value; }
    }

    public float inGameOutLineScale
    {
        get { return _inGameOutLineScale; }
        set { _inGameOutLineScale = value; }
    }

    public float guiOutLine
    {
        get { return _guiOutLine; }
        set { _guiOutLine = value; }
    }

    public float guiOutLineScale
    {
        get { return _guiOutLineScale; }
        set { _guiOutLineScale = value; }
    }

}
