/*
 * Abstract base for event parameters that resolve to one game object and can be configured from
 * strings.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public abstract class ObjectParam : GameBehaviour
{
    public abstract GameObject selectedObject
    {
        get;
        protected set;
    }

    public virtual void SelfSetupParamData(params string[] datas)
    {

    }
}
