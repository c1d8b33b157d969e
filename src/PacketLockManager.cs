/*
 * Tracks outstanding server requests by name and, while any is pending or a global lock is set,
 * disables the UI camera and raises the static input-lock flag; after a grace period it also opens
 * a waiting window. Callers Lock a name when sending and Unlock it with the reply's error code.
 * Update re-evaluates this every frame, and Lock re-evaluates it at once. During the login
 * sequence, locked names are also recorded as expected login replies, so a failed one sets the
 * login error flag and IsHaveAllLobbyInformation can report when all have returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class PacketLockManager : MonoBehaviour
{
	#region Constructor
	PacketLockManager()
	{
	}
	#endregion

	static PacketLockManager			_instance = null;
	/// <summary>
	/// Found lazily with FindObjectOfType on first access and then cached; it stays null if no
	/// instance exists in the scene.
	/// </summary>
	public static PacketLockManager		instance
	{
		get
		{
			if (_instance == null)
				_instance = FindObjectOfType(typeof(PacketLockManager)) as PacketLockManager;
			
			return _instance;
		}
	}

	/// <summary>
	/// ProcessPacketLockEffect dereferences this every frame, so it must be assigned in the
	/// inspector or through the setter.
	/// </summary>
	[SerializeField]
	UICamera							_uiCamera = null;
	public UICamera						uiCamera
	{
		get
		{
			return	_uiCamera;
		}
		set
		{
			_uiCamera = value;
		}
	}
    ServerWaitingGUI _serverWaitingGUI;
    public ServerWaitingGUI            serverWaitingGUI
    {
        get { return _serverWaitingGUI; }
    }
	
	List<string>						lockPackets = new List<string>();

    /// <summary>
    /// Grace period in seconds before the waiting window opens; Clear resets it to 3.
    /// </summary>
    float _waitingServerTime = 3f;
	/// <summary>
	/// Returns 0 when GameApp is missing or the login scene is active, so there the window opens on
	/// the next evaluation with no delay.
	/// </summary>
	public float						waitingServerTime
	{
		get
		{
            if (GameApp.instance == null)
            {
                return 0f;
            }
			if (GameApp.instance.gameSceneType == GameApp.GAME_SCENE_TYPE.LOGIN)
			{
				return	0f;
			}
			return	_waitingServerTime;
		}
		set
		{
			_waitingServerTime = value;
		}
	}
	
	/// <summary>
	/// Set only by Unlock and cleared only by Clear.
	/// </summary>
	bool								_isErrorLoginPacket = false;
	public bool							isErrorLoginPacket
	{
		get
		{
			return	_isErrorLoginPacket;
		}
	}

	bool								_isAllPacketLock = false;
	public bool							isAllPacketLock
	{
		get
		{
			return	_isAllPacketLock;
		}
		set
		{
			_isAllPacketLock = value;
		}
	}

	/// <summary>
	/// Static so it can be read without the instance; it mirrors the negation of the UI camera
	/// state from the last evaluation.
	/// </summary>
	static bool							_isUserInputLock = false;
	public static bool					isUserInputLock
	{
		get
		{
			return	_isUserInputLock;
		}
	}

	/// <summary>
	/// While true, the waiting window is kept open even when nothing is locked.
	/// </summary>
	bool								_isWaitforLobbyEnter = false;
	public bool							isWaitforLobbyEnter
	{
		get
		{
			return	_isWaitforLobbyEnter;
		}
		set
		{
			_isWaitforLobbyEnter = value;
		}
	}

	/// <summary>
	/// While true, Lock records every name as an expected login reply and bypasses the exemption
	/// list.
	/// </summary>
	bool								_isProceedToLogin = false;
	public bool							isProceedToLogin
	{
		get
		{
			return	_isProceedToLogin;
		}
		set
		{
			_isProceedToLogin = value;
		}
	}

	/// <summary>
	/// Duplicates are allowed; each Unlock removes only one occurrence.
	/// </summary>
	List<string>						expectLoginPacket = new List<string>();



	void Awake()
	{
		// Persists across scene loads, so lock state carries over between scenes.
		DontDestroyOnLoad(gameObject);
		Clear();
	}
	
	void Update()
	{
		ProcessPacketLockEffect();
	}


	/// <summary>
	/// Uses unscaled time so that changing Time.timeScale does not stall the grace period; it
	/// resets to 0 as soon as nothing is locked.
	/// </summary>
	float								elapsedWaitingServerTime = 0f;

	/// <summary>
	/// With waitingServerTime 3 and a packet locked at t=0, input is blocked at once, but
	/// isWaitingServer stays false until a frame finds the elapsed time at or above 3 seconds. Only
	/// then does the window open.
	/// </summary>
	void ProcessPacketLockEffect()
	{
		bool	isWaitingServer = false;
		bool	isGameUserInputLive = false;
		

		if (lockPackets.Count > 0 || _isAllPacketLock)
		{
			isGameUserInputLive = false;

			if (elapsedWaitingServerTime < waitingServerTime)
			{
				elapsedWaitingServerTime += Time.unscaledDeltaTime;
				
				isWaitingServer = false;
			}
			else
			{
				isWaitingServer = true;
			}
		}
		else
		{
			elapsedWaitingServerTime = 0f;
			isWaitingServer = false;
			isGameUserInputLive = true;
		}

        // 게임종료
        if (isWaitingServer && InputController.instance != null && InputController.instance.uiQuitBox.isOpened)
        {
            // An open quit box re-enables input and hides the waiting window, so the player can
            // answer it during a long wait.
            isWaitingServer = false;
            isGameUserInputLive = true;
        }

		// An in-app purchase transaction keeps input blocked even when no packet is locked.
		if (InAppPurchaseManager.instance.IABTransaction == true)
		{
			isGameUserInputLive = false;
		}

		// The camera is written only when its state actually changes.
		if (isGameUserInputLive != _uiCamera.enabled)
			_uiCamera.enabled = isGameUserInputLive;

		_isUserInputLock = !isGameUserInputLive;


		// Input locking above still applies when the window has not been loaded.
		if (_serverWaitingGUI == null)
			return;

		if (isWaitingServer || _isWaitforLobbyEnter)
		{
			// The isOpened checks keep the window from being reopened or reclosed on every frame.
			if (_serverWaitingGUI.isOpened)
				return;
			ShowServerWaitImage(true);  
		}
		else
		{
			if (!_serverWaitingGUI.isOpened)
				return;
			ShowServerWaitImage(false);
		}
	}




	/// <summary>
	/// Leaves _isAllPacketLock, _isWaitforLobbyEnter and the elapsed timer untouched.
	/// </summary>
	public void Clear()
	{
		lockPackets.Clear();
		
		_isErrorLoginPacket = false;
		_isProceedToLogin = false;

		_waitingServerTime = 3f;

		expectLoginPacket.Clear();
	}

	/// <summary>
	/// During login even exempt names are locked. The immediate evaluation disables the camera in
	/// the same frame as the send.
	/// </summary>
	public void Lock(string packetName)
	{
		if (_isProceedToLogin)
		{
			expectLoginPacket.Add(packetName);
		}
		else if (IsNotLockPacket(packetName))
		{
			return;
		}

		lockPackets.Add(packetName);
		
		ProcessPacketLockEffect();
	}

	/// <summary>
	/// An error is flagged only while the name is still expected. This method does not re-evaluate;
	/// the next Update does.
	/// </summary>
	public void Unlock(string packetName, ErrorCodes errorCode)
	{
		if (errorCode != ErrorCodes.SUCCESS)
		{
			if (expectLoginPacket.Find(o => { return (o.CompareTo(packetName) == 0); } ) != null)
			{
				_isErrorLoginPacket = true;
			}
		}

		lockPackets.Remove(packetName);
		expectLoginPacket.Remove(packetName);
	}

	/// <summary>
	/// The global lock wins even for exempt names. Exempt names otherwise report unlocked, even if
	/// they were added during login.
	/// </summary>
	public bool IsLock(string packetName)
	{
		if (_isAllPacketLock == true)
		{
			return	true;
		}
		else if (IsNotLockPacket(packetName) == true)
		{
			return	false;
		}

		foreach (string o in lockPackets)
		{
			if (o.CompareTo(packetName) == 0)
				return	true;
		}

		return	false;
	}
	
	/// <summary>
	/// True before any login packet is expected, and again once each expected one has been
	/// unlocked.
	/// </summary>
	public bool IsHaveAllLobbyInformation()
	{
		if (expectLoginPacket.Count > 0)
		{
			return	false;
		}

		return	true;
	}





	
	/// <summary>
	/// Creates the window only once; later calls are ignored, even when given another parent.
	/// </summary>
	public void LoadServerWaitImage(GameObject goParent)
	{
		if (_serverWaitingGUI != null)
			return;

        GameObject go = ResourceManager.CreateGUIPrefab("CommonGroup/ServerWaitingGUI", goParent);
        _serverWaitingGUI = go.GetComponent<ServerWaitingGUI>();
	}
	
	public void ShowServerWaitImage(bool isShow)
	{
        if (_serverWaitingGUI == null)
            return;

        if (isShow) _serverWaitingGUI.OpenWindow();
        else _serverWaitingGUI.CloseWindow();
	}

	/// <summary>
	/// Exact, case-sensitive name match against the names that Lock ignores outside login.
	/// </summary>
	bool IsNotLockPacket(string packetName)
	{
		if ("LOG_EXCEPTION_ERRORS" == packetName)
		{
			return	true;
		}
        else if ("UPDATE_DAILY_DATA" == packetName)
        {
            return true;
        }
        else if ("GET_EVENT_TABLE" == packetName)
        {
            return true;
        }
		else if ("LIVE" == packetName)
		{
			return	true;
		}
		else if ("SET_SAVE_FORCE" == packetName)
		{
			return	true;
		}
		else if ("LOG_LATENCY" == packetName)
		{
			return	true;
		}
		else if ("CHEAT" == packetName)
		{
			return	true;
		}
		else if ("REQ_MY_SETTINGS" == packetName)
		{
			return	true;
		}
		return	false;
	}

}
