using UnityEngine;

/// <summary>
/// The one component of type T: the one in the scene, or a new GameObject named after T that
/// carries it.
/// </summary>
public static class Singleton<T> where T : MonoBehaviour
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Object.FindObjectOfType(typeof(T)) as T;
				if (_instance == null)
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return _instance;
		}
	}
}
