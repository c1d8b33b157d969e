// Stand-in for NGUI's EventDelegate: a callback kept in a widget's list (onChange, onSubmit,
// onClick, onFinished), either a C# delegate or a target and method name (written from the game's calls).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;

	private Callback mCallback;

	public EventDelegate()
	{
	}

	public EventDelegate(Callback call)
	{
		mCallback = call;
	}

	/// <summary>Runs the callback; a named method is looked up on the target at any access level.</summary>
	private void Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return;
		}
		if (target == null || string.IsNullOrEmpty(methodName))
		{
			return;
		}
		MethodInfo method = FindMethod(target.GetType(), methodName);
		if (method == null)
		{
			Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
			return;
		}
		((Callback)System.Delegate.CreateDelegate(typeof(Callback), target, method))();
	}

	private static MethodInfo FindMethod(System.Type type, string name)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (System.Type t = type; t != null; t = t.BaseType)
		{
			MethodInfo method = t.GetMethod(name, flags, null, System.Type.EmptyTypes, null);
			if (method != null)
			{
				return method;
			}
		}
		return null;
	}

	private bool Matches(Callback call)
	{
		return mCallback != null && mCallback.Equals(call);
	}

	private bool Matches(EventDelegate del)
	{
		if (del.mCallback != null)
		{
			return Matches(del.mCallback);
		}
		return mCallback == null && target == del.target && methodName == del.methodName;
	}

	/// <summary>Runs every delegate of the list in order. The list may change while it runs (a callback
	/// removing itself).</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null)
			{
				list.RemoveAt(i);
				continue;
			}
			del.Execute();
			if (i >= list.Count)
			{
				break;
			}
			if (list[i] == del)
			{
				++i;
			}
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
		{
			return null;
		}
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Matches(callback))
			{
				return list[i];
			}
		}
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null || ev == null)
		{
			return;
		}
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Matches(ev))
			{
				return;
			}
		}
		list.Add(ev);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
		{
			return false;
		}
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Matches(callback))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}
