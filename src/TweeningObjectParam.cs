/*
 * Supplies tween parameters that map a configured key to the transform of a value object, which is
 * found by name when no object is assigned.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using CodeStage.AntiCheat.ObscuredTypes;

public class TweeningObjectParam : TweeningParam
{
    [SerializeField]
    private string _keyObjectName;

    [SerializeField]
    private GameObject ValueObject;
    [SerializeField]
    private string _valueObjectName;

    public string valueObjectName
    {
        set { _valueObjectName = value; }
        // A null name reads back as "Empty".
        get { return _valueObjectName == null ? "Empty" : _valueObjectName; }
    }

    public string keyObjectName
    {
        get { return _keyObjectName; }
        set { _keyObjectName = value; }
    }
    public override Hashtable parameters
    {
        get
        {
            Hashtable param = new Hashtable();

            // A found object is cached in ValueObject; a failed lookup leaves the table empty and
            // is tried again on the next read.
            if (_valueObjectName != string.Empty && ValueObject == null)
                ValueObject = GameObject.Find(_valueObjectName);

            if (ValueObject)
            {
                param.Add(_keyObjectName, ValueObject.transform);
            }


            return param;
        }
    }
}
