/*
 * Sends Unity log output to the server through NetworkManager, one formatted report per accepted
 * entry. Awake registers OnLogHandler as the global log callback and OnDestroy removes it. The
 * handler filters by log type, drops stack traces seen recently for that type, and adds user and
 * device details. SendLogToServer feeds entries in by hand, and SendLogToServerLess4Kb sends a
 * large text as numbered pieces through the same handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LogReporter : MonoBehaviour
{
	#region member variables
	[SerializeField]
	private bool _reportNormalLog = false;
	[SerializeField]
	private bool _reportWarningLog = false;
	[SerializeField]
	private bool _reportErrorLog = false;
	[SerializeField]
	private bool _reportExceptionLog = true;
	[SerializeField]
	private bool _reportNetwork = true;
	/// <summary>
	/// Size of each per-type window of recent stack traces. With 20, a trace is reported again only
	/// after 20 other distinct traces of that type have pushed it out.
	/// </summary>
	[SerializeField]
	private int _maxDistinctCompareCount = 20;

	/// <summary>
	/// Both arrays are indexed by the integer value of Unity's LogType, which runs from 0 to 4
	/// (Error, Assert, Warning, Log, Exception).
	/// </summary>
	private bool[] _reportLogType = new bool[5];
	private Queue<string>[] _reportedLogs = new Queue<string>[5];

	private static LogReporter _instance;
	#endregion member variables

	#region properties
	/// <summary>
	/// Gets the instance.
	/// </summary>
	public static LogReporter instance {
		get {
			if(_instance == null)
				_instance = FindObjectOfType(typeof(LogReporter)) as LogReporter;
			return _instance;
		}
	}
	#endregion properties

	#region unity methods
	void Awake () 
	{
		DontDestroyOnLoad (gameObject);

		// The flags are copied only once, here, so Inspector changes made after Awake have no
		// effect; Assert, at index 1, follows the error flag.
		_reportLogType[0] = _reportErrorLog;
		_reportLogType[1] = _reportErrorLog;	
		_reportLogType[2] = _reportWarningLog;
		_reportLogType[3] = _reportNormalLog;
		_reportLogType[4] = _reportExceptionLog;

		_reportedLogs[0] = new Queue<string>();
		_reportedLogs[1] = new Queue<string>();
		_reportedLogs[2] = new Queue<string>();
		_reportedLogs[3] = new Queue<string>();
		_reportedLogs[4] = new Queue<string>();

		Application.RegisterLogCallback(OnLogHandler);
	}

	void OnDestroy()
	{
		Application.RegisterLogCallback(null);
	}
	#endregion

	#region public static methods
	public static string responseString = string.Empty;
	#endregion

	#region private methods
	private class ResponseStringPiece
	{
		public int stringCount = 0;
		public int curStringIndex = 0;
		public string stringPiece = "";		
	}
	
	private void OnLogHandler(string message, string stackTrace, LogType type)
	{
		// Entries tagged [ConnectFail] skip the type filter and the duplicate check and depend
		// only on _reportNetwork. All other entries must pass both checks.
		if (message.IndexOf ("[ConnectFail]") < 0) {
						int logTypeNumber = (int)type;
						if (!_reportLogType [logTypeNumber])
								return;
						// Duplicates are judged by stack trace alone, so the same trace with a
						// different message is still dropped.
						if (_reportedLogs [logTypeNumber].Contains (stackTrace))
								return;

						_reportedLogs [logTypeNumber].Enqueue (stackTrace);
						while (_reportedLogs[logTypeNumber].Count > _maxDistinctCompareCount)
								_reportedLogs [logTypeNumber].Dequeue ();
				} else {
						if (!_reportNetwork)
								return;
						if (message.IndexOf ("couldn't connect to host") >= 0)
								return;
				}

		System.Text.StringBuilder builder = new System.Text.StringBuilder ();
		string nickName = LordUserManager.instance.lordUser.nickName == null ? "User is staying in TitleScene" : LordUserManager.instance.lordUser.nickName;
		builder.AppendFormat ("[Type] {0}\n"	// message 가 아닌 log 의 type(warn, error, etc.)
		                      + "[Message] {1}\n" // 아마도 커스텀으로 에러시에 전해주는 메시지의 로그메시지(예명.[ConnectFail] 오프라인)
		                      + "[UserInfo] Nickname: {2}, Country({3}), Language({4})\n"
		                      + "[StackTrace] {5}\n"
		                      + "[DeviceInfo] UID: {6}, Model: {7}, OS: {8}",
			type,
			message,
			nickName,
			NetworkManager.instance.GetCountry(),
			NetworkManager.instance.GetLanguage(),
			stackTrace.TrimEnd('\n'),
			SystemInfo.deviceUniqueIdentifier,
			SystemInfo.deviceModel,
			SystemInfo.operatingSystem);

		builder.AppendFormat ("[EtcInfo] Quitting : {0}", GameApp.isQuitingGame.ToString());
		NetworkManager.instance.SendLogExceptionErrors(builder.ToString());
	}

	public void SendLogToServer(string message, string stackTrace, LogType type)
	{		
		OnLogHandler(message, stackTrace, type);
	}

	/// <summary>
	/// Deflate-compresses logString, Base64-encodes it and cuts it into pieces of at most 3096
	/// characters. Each piece is wrapped with the piece total and its 1-based index, then sent as
	/// JSON in place of a stack trace. For example, 7000 encoded characters give pieces of 3096,
	/// 3096 and 808, with stringCount 3.
	/// </summary>
	public void SendLogToServerLess4Kb(string message, string logString, LogType type = LogType.Exception)
	{
		byte[] zippedData = Ionic.Zlib.DeflateStream.CompressString (logString);

		string strTemp = System.Convert.ToBase64String(zippedData);
		
		int j;
		int strTotalPieceCount = 0;
		int strCount = 0;
		int strLength = 0;
		List<string> pieceArray = new List<string> ();

		while (true) 
		{
			strLength = 3096;
			if( strCount+3096 > strTemp.Length )
				strLength = strTemp.Length - strCount;

			string strPicece = strTemp.Substring(strCount, strLength);
			strCount = strCount + strLength;
			strTotalPieceCount += 1;
			pieceArray.Add(strPicece);
			
			if (strCount >= strTemp.Length)
				break;
		}
		
		for(j = 0; j < pieceArray.Count; j += 1) 
		{
			ResponseStringPiece dummy = new ResponseStringPiece();
			dummy.stringCount = strTotalPieceCount;
			dummy.curStringIndex = j + 1;
			dummy.stringPiece = pieceArray[j];

			string temp = UtilFunc.JsonSerialize(dummy);

			// Each piece still goes through the type filter and the duplicate window. The index
			// inside the JSON keeps the pieces of one call distinct from each other.
			OnLogHandler(message, temp, type);
		}
	}
	#endregion private methods
}
