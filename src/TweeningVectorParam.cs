/*
 * Provides one configured vector under one configured key as tween parameters.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using CodeStage.AntiCheat.ObscuredTypes;

public class TweeningVectorParam : TweeningParam
{
    [SerializeField]
    private string _keyVector;
    [SerializeField]
    private Vector3 _valueVector;

    public string keyVector
    {
        set { _keyVector = value; }
        get { return _keyVector; }
    }
    public Vector3 valueVector
    {
        set { _valueVector = value; }
        get { return _valueVector; }
    }
    public override Hashtable parameters
    {
        get
        {
            Hashtable param = new Hashtable();
            // A new table is built on each read; Hashtable.Add throws if keyVector is null.
            param.Add(keyVector, valueVector);

            return param;
        }
    }
}
