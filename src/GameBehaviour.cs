/*
 * Base MonoBehaviour that gives scripts a serialized id and name, overridable lifecycle hooks, and
 * a self-destroy path that notifies subscribers before removal through UtilFunc.Destroy. Start
 * calls Setup, so a subclass that overrides Start must call the base version to keep Setup
 * running.
 */
using System;
using UnityEngine;

public abstract class GameBehaviour : MonoBehaviour
{
	#region [====Getter, Setter====]

	public int objectId
	{
		get
		{
			return _objectId;
		}
		set
		{
			_objectId = value;
		}
	}

	public string objectName
	{
		get
		{
			return _objectName;
		}
		set
		{
			_objectName = value;
		}
	}

	public Type systemType
	{
		get
		{
			return GetType();
		}
	}

	#endregion

	#region [====Variables====]

	public delegate void OnSelfDestroyedScript(GameBehaviour destroyedScript);

	public event OnSelfDestroyedScript OnSelfDestroyedScriptEvent;

	[SerializeField]
	bool isAwakeInEditor;

	/// <summary>
	/// A value of -1 means no id has been assigned; IsEqual(int) compares against this field.
	/// </summary>
	[SerializeField]
	int _objectId = -1;

    [SerializeField]
	string _objectName = string.Empty;

	#endregion

	#region [====Member functions====]

	public virtual bool IsEqual(GameBehaviour rhs)
	{
		return this == rhs;
	}

	public virtual bool IsEqual(int id)
	{
		return (objectId == id);
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		Setup ();

	}

	public virtual void Setup()
	{

	}

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	public virtual void SelfDestroyScript()
	{
		// Handlers run before the destroy call, so they still receive the live script.
		if ( OnSelfDestroyedScriptEvent != null)
		{
			OnSelfDestroyedScriptEvent(this);
		}

		UtilFunc.Destroy(this);
	}
	#endregion
}
