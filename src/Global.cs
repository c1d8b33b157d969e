/*
 * Gathers shared sentinel values, display colors, save-file keys, lazily cached storage paths and
 * a lookup from country to server node. A value marks "invalid" by holding the type's sentinel: -1
 * for int, long, float, vectors and colors, the top value for byte and uint, and "-1" for strings.
 * The IsInvalidValue and IsValidValue overloads compare against these sentinels, so code that
 * builds such values must store exactly these numbers. The two storage-path properties compute
 * their result on first read and keep it in private static fields.
 */
using System;
using UnityEngine;
using System.Globalization;

public static class Global
{
	/// <summary>
	/// Holds -1, the same number as InvalidValue, so the two cannot be told apart by value.
	/// </summary>
	public readonly static int Infinite = -1;

	/// <summary>
	/// These initializers can use InvalidValue even though it is declared lower down, because a
	/// const is fixed at compile time and needs no static initialization order.
	/// </summary>
	public readonly static Color InvalidColor = new Color(Global.InvalidValue, Global.InvalidValue, Global.InvalidValue, Global.InvalidValue);
	public readonly static Vector2 InvalidVector2 = new Vector2(Global.InvalidValue, Global.InvalidValue);
	public readonly static Vector3 InvalidVector3 = new Vector3(Global.InvalidValue, Global.InvalidValue, Global.InvalidValue);

	public const int InvalidValue = -1;
	public const int InvalidValueU8 = 255;
	public const int InvalidValueU16 = 65535;
	public const uint InvalidValueU32 = 0xffffffff;
	public const float InvalidCoord = float.MinValue;
	public const string InvalidValueStr = "-1";

	public static bool IsInvalidValue(this int value) { return value == Global.InvalidValue; }
	public static bool IsInvalidValue(uint value) { return value == Global.InvalidValueU32; }
	public static bool IsInvalidValue(byte value) { return value == Global.InvalidValueU8; }
	public static bool IsInvalidValue(float value) { return value == Global.InvalidValue; }
	/// <summary>
	/// Only the x component is tested, so new Vector3(-1, 5, 0) counts as invalid and new
	/// Vector3(0, -1, -1) counts as valid.
	/// </summary>
	public static bool IsInvalidValue(Vector3 value) { return value.x == Global.InvalidValue; }
	/// <summary>
	/// Only the red channel is tested, so any color whose r is -1 counts as invalid, whatever the
	/// other channels hold.
	/// </summary>
	public static bool IsInvalidValue(Color value) { return value.r == Global.InvalidValue; }
	/// <summary>
	/// Null, the empty string and the text "-1" are all invalid. Any other text, including " -1"
	/// with a space, is valid.
	/// </summary>
	public static bool IsInvalidValue(string value) { return string.IsNullOrEmpty(value) || value.Equals(Global.InvalidValueStr); }

	/// <summary>
	/// Only the int and long overloads are extension methods, so x.IsValidValue() works for those
	/// types. The other overloads must be called as Global.IsValidValue(x).
	/// </summary>
	public static bool IsValidValue(this int value) { return value != Global.InvalidValue; }
	public static bool IsValidValue(uint value) { return value != Global.InvalidValueU32; }
	public static bool IsValidValue(byte value) { return value != Global.InvalidValueU8; }
	public static bool IsValidValue(float value) { return value != Global.InvalidValue; }
	/// <summary>
	/// The long is compared with InvalidValue converted to -1L. A long such as 4294967295 therefore
	/// counts as valid.
	/// </summary>
	public static bool IsValidValue(this long value) { return value != Global.InvalidValue; }
	public static bool IsValidValue(Vector3 value) { return value.x != Global.InvalidValue; }
	public static bool IsValidValue(Color value) { return value.r != Global.InvalidValue; }
	public static bool IsValidValue(string value) { return !string.IsNullOrEmpty(value) && value != Global.InvalidValueStr; }

	/// <summary>
	/// Shared tile and character tints, with components on Unity's 0 to 1 color scale.
	/// </summary>
	public static readonly Color MovableTileColor = new Color(0.289f, 0.81f, 1f, 1f);
	public static readonly Color NonMovableTileColor = new Color(0.5f, 0.5f, 0.5f, 1f);
	public static readonly Color NonMovableCharacterColor = new Color(0.7f, 0.7f, 0.7f, 1f);
	public static readonly float AniCompleteFrame = float.MaxValue;
	/// <summary>
	/// A single shared instance of the Korean (Korea) culture, for formatting and parsing that must
	/// not depend on the device locale.
	/// </summary>
	public static readonly CultureInfo cultureInfo = new CultureInfo("ko-KR");

	/// <summary>
	/// Each of these keys calls UtilFunc.VALRITOSaveFilePath again on every read; nothing is
	/// cached. The first argument picks the data category and the second names the entry.
	/// </summary>
	public static string tagSave { get { return UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "GameResult"); } }
	public static string tagPVPSeason { get { return UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "PVPSeason"); } }
	public static string tagPVPGrade { get { return UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "PVPGrade"); } }
	public static string tagPVPDefenseTeamReflash { get { return UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "PVPDefenseTeamReflash"); } }
	public static string tagPVPDefenseTeamLostEquipment { get { return UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "PVPDefenseTeamLostEquipment"); } }
	public static string tagGuildRaidMercenaryLostEquipment { get { return UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "GuildRaidMercenaryLostEquipment"); } }
	public static string tagMyMercenaryLostEquipment { get { return UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "MyMercenaryEquipment"); } }
	public static string tagPVPNextResetMatchingTime { get { return UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "PVPNextResetMatchingTime"); } }
	public static string tagRegisteredAccountInfo { get { return UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "RegisteredAccountInfo"); } }
	public static string tagVoicePatchCanceled { get { return UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "VoicePatchCanceled"); } }
	public static string tagCurrentVoiceLanguage { get { return UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, "CurrentVoiceLanguage"); } }
	public static string tagGuildRaidNewSeason { get { return UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "GuildRaidNewSeason"); } }
	public static string tagGuildRaidReceiveReward { get { return UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "GuildRaidReceiveRewardVersion"); } }
	public static string tagGachaSchaduleChange { get { return UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "GachaSchaduleChange"); } }
	public static string tagGuildRaidPracticeMode { get { return UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "GuildRaidPracticeMode"); } }
	private static string _defaultDataPath = null;
	private static string _temporaryCachePath = null;
	public static string defaultDataPath
	{
		get
		{
			// The check uses IsNullOrEmpty, so an empty result is read again on the next access
			// rather than kept.
			if (string.IsNullOrEmpty(Global._defaultDataPath))
				Global._defaultDataPath = Application.temporaryCachePath;

			return Global._defaultDataPath;
		}
	}

	public static string temporaryCachePath
	{
		get
		{
			// Only null starts the lookup, so a resolved path is kept even if it is empty. Later
			// reads return the stored value without calling into Java again.
			if (Global._temporaryCachePath == null)
			{
				string path = string.Empty;
				try {
					// This asks Java for the external storage root, reads its path, and adds the
					// app's own cache folder under Android/data.
					IntPtr environment = AndroidJNI.FindClass("android/os/Environment");
					IntPtr getExternalStorageDirectory = AndroidJNI.GetStaticMethodID(environment, "getExternalStorageDirectory", "()Ljava/io/File;");
					using (AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
					using (AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						IntPtr getExternalStorageDirectoryResult = AndroidJNI.CallStaticObjectMethod(environment, getExternalStorageDirectory, new jvalue[0]);
						IntPtr file = AndroidJNI.FindClass("java/io/File");
						IntPtr getPathMethodId = AndroidJNIHelper.GetMethodID(file, "getPath", "()Ljava/lang/String;"); 
						path = AndroidJNI.CallStringMethod(getExternalStorageDirectoryResult, getPathMethodId, new jvalue[0]);
						path += "/Android/data/com.example.tactics/cache";
					}
				} catch (Exception) {
					path = Application.temporaryCachePath;
				}
				Global._temporaryCachePath = path;
			}

			return Global._temporaryCachePath;
		}
	}

	/// <summary>
	/// Maps a country to a server node. For example, Finland gives Frontier, Taiwan gives Asia,
	/// Korea gives Korea, and any country not listed falls through to Global.
	/// </summary>
	public static VALRITOServerNode GetNodeFromCountry(VALRITOCountry country)
	{
		switch (country)
		{
			case VALRITOCountry.Australia:
			case VALRITOCountry.Malaysia:
			case VALRITOCountry.India:
			case VALRITOCountry.Nederland:
			case VALRITOCountry.Finland:
			    return VALRITOServerNode.Frontier;

			case VALRITOCountry.Brunei:
			case VALRITOCountry.China:
			case VALRITOCountry.HongKong:
			case VALRITOCountry.Indonesia:
			case VALRITOCountry.Macau:
			case VALRITOCountry.Mongolia:
			case VALRITOCountry.Philippines:
			case VALRITOCountry.Singapore:
			case VALRITOCountry.SriLanka:
			case VALRITOCountry.Taiwan:
			case VALRITOCountry.Thailand:
			case VALRITOCountry.Vietnam:
			case VALRITOCountry.Armenia:
			case VALRITOCountry.Bahrain:
			case VALRITOCountry.Egypt:
			case VALRITOCountry.Israel:
			case VALRITOCountry.Jordan:
			case VALRITOCountry.Kuwait:
			case VALRITOCountry.Lebanon:
			case VALRITOCountry.Oman:
			case VALRITOCountry.Qatar:
			case VALRITOCountry.SaudiArabia:
			case VALRITOCountry.UnitedArabEmirates:
				return VALRITOServerNode.Asia;

			case VALRITOCountry.Korea:
				return VALRITOServerNode.Korea;

			default:
				return VALRITOServerNode.Global;
		}
	}
}
