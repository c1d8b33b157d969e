/*
 * Resolves a fixed kind of scene object, chosen by one string entry, to its game object.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SpecificObjectParam : ObjectParam
{
    [SerializeField]
    private SpecificObjectType _objectType;

    public SpecificObjectType objectType { get { return _objectType; } }

    public override GameObject selectedObject
    {
        get
        {
            switch(_objectType)
            {
                // GameStage and GameCamera both resolve to the GameCamera instance's object; other
                // types, or a missing camera, give null.
                case SpecificObjectType.GameStage:
                case SpecificObjectType.GameCamera:
                    {
                        if (GameCamera.instance == null)
                            return null;

                        return GameCamera.instance.gameObject;
                    }
                default:
                    return null;
            }
        }

        protected set
        {

        }
    }

    public override void SelfSetupParamData(params string[] datas)
    {
        // An empty array leaves the current type unchanged.
        if (datas.Length < 1)
            return;

        _objectType = GameEventParser.GetSpecificObjectType(datas[0]);
    }
}
