/*
 * Holds one text tag and compares other strings against it after trimming and upper-casing them.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameTag
{
    [SerializeField]
    private string _tag = string.Empty;

    public string settagname { set { _tag = value; } }
    public string tagName { get { return _tag; } }

    //태그 초기화
    public void Init(string getTag)
    {
        // Only Init normalizes the stored tag; settagname and AddTagName keep it as given.
        _tag = getTag.Trim();
        _tag = _tag.ToUpper();
    }

    public void AddTagName(string setTag)
    {
        _tag = setTag;
    }

    //태그 비교
    public bool IsEqualTagName(string cmpTag)
    {
        if (string.IsNullOrEmpty(_tag))
            return false;
        if (string.IsNullOrEmpty(cmpTag))
            return false;

        // Only the argument is normalized: after Init(" boss ") the tag is "BOSS" and "boss"
        // matches, but after AddTagName("Boss") it does not.
        cmpTag = cmpTag.Trim();
        cmpTag = cmpTag.ToUpper();

        if (_tag.Equals(cmpTag))
            return true;
        return false;
    }

    public bool IsContainName(string cmpTag)
    {
        if (string.IsNullOrEmpty(_tag))
            return false;

        cmpTag = cmpTag.Trim();
        cmpTag = cmpTag.ToUpper();

        if (_tag.Contains(cmpTag))
            return true;
        return false;
    }
}
