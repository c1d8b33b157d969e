/*
 * Rotates the anti-cheat encryption keys for ObscuredInt, ObscuredByte and ObscuredFloat on a
 * timer driven from Update. It uses real time, so timeScale changes do not stall it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ObscureManager : MonoBehaviour 
{		
	#region member variables
	private static ObscureManager _instance;
	
	[Range(MIN_INTERVAL, MAX_INTERVAL)]
	public float keyUpdateInterval = DEFAULT_INTERVAL;
	public const float MIN_INTERVAL = 0.02f;
	public const float MAX_INTERVAL = 1f;
	public const float DEFAULT_INTERVAL = 0.02f;

	private float nextUpdateTime = 0;
	#endregion member variables

	#region properties
	/// <summary>
	/// Gets the instance.
	/// </summary>
	public static ObscureManager instance
	{
		get {
			if(_instance == null)
				_instance = FindObjectOfType(typeof(ObscureManager)) as ObscureManager;
			return _instance;
		}
	}
	#endregion properties
	
	#region unity methods

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdateKey();
	}

	#endregion unity methods

	#region private methods
	
	/// <summary>
	/// Updates the key.
	/// </summary>
	private void UpdateKey()
	{
		// nextUpdateTime starts at 0, so the first frame rotates the keys at once. With the 0.02 s
		// default, keys change at most about 50 times a second, and never more than once per
		// frame.
		if(nextUpdateTime < Time.realtimeSinceStartup)
		{
			nextUpdateTime = Time.realtimeSinceStartup + keyUpdateInterval;
			// The integer Random.Range excludes its maximum, so keys fall between 1 and
			// int.MaxValue - 1 and the byte key between 1 and 254; zero never occurs.
			int newKey = Random.Range(1, int.MaxValue);
			
			ObscuredInt.SetNewCryptoKey(newKey);
			ObscuredByte.SetNewCryptoKey((byte)Random.Range(1, byte.MaxValue));
			ObscuredFloat.SetNewCryptoKey(newKey);
		}
	}
	#endregion
	#region protected methods
	
	/// <summary>
	/// Raises the detected cheating event.
	/// </summary>
	public static void OnDetectedCheating()
	{
	}
	#endregion

}
