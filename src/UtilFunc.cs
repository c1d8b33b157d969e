using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Helpers shared by the whole client: JSON, save paths, object and hierarchy handling, numbers,
/// enums, server/device time, files and the AES text and file encryption of local data.
/// </summary>
public static class UtilFunc
{
	#region Json

	/// <summary>
	/// Packets and table caches are written with Newtonsoft.Json: public fields and properties by
	/// name, so the cache readers' JsonTextReader loops find the property names they look for.
	/// </summary>
	public static string JsonSerialize(object value)
	{
		return JsonConvert.SerializeObject(value);
	}

	public static T JsonDeserialize<T>(string json)
	{
		return JsonConvert.DeserializeObject<T>(json);
	}

	#endregion

	#region Save paths

	/// <summary>
	/// ES2 path of a saved value: one file per save type, the key as the tag inside it.
	/// Example: (VALRITOUserData, "GameResult") gives "VALRITOUserData.txt?tag=GameResult".
	/// </summary>
	public static string VALRITOSaveFilePath(VALRITOSaveDataType saveType, string key)
	{
		return string.Format("{0}.txt?tag={1}", saveType, key);
	}

	#endregion

	#region Objects and hierarchy

	/// <summary>
	/// Destroys a GameObject or a single component; null is ignored.
	/// </summary>
	public static void Destroy(UnityEngine.Object target)
	{
		if (target == null)
			return;

		UnityEngine.Object.Destroy(target);
	}

	public static void DestroyChild(GameObject parent)
	{
		if (parent != null)
			DestroyChild(parent.transform);
	}

	/// <summary>
	/// Destroys every direct child; the children stay attached until the frame ends.
	/// </summary>
	public static void DestroyChild(Transform parent)
	{
		if (parent == null)
			return;

		for (int i = parent.childCount - 1; i >= 0; --i)
			UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
	}

	/// <summary>
	/// Puts a new instance under a parent with the local position, rotation and scale of its
	/// prefab. The pose is read before reparenting, so passing the object's own transform keeps it.
	/// </summary>
	public static void SetTransform(GameObject target, Transform parent, Transform source)
	{
		Vector3 position = source.localPosition;
		Quaternion rotation = source.localRotation;
		Vector3 scale = source.localScale;

		Transform targetTransform = target.transform;
		targetTransform.parent = parent;
		targetTransform.localPosition = position;
		targetTransform.localRotation = rotation;
		targetTransform.localScale = scale;
	}

	/// <summary>
	/// Adds a component of the same type to the destination and copies the game's own fields of
	/// the original into it (the engine's base class fields are left to the new component).
	/// </summary>
	public static T CopyComponent<T>(T original, GameObject destination) where T : Component
	{
		T copy = destination.AddComponent<T>();
		Assembly engine = typeof(Component).Assembly;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		for (Type type = original.GetType(); type != null && type.Assembly != engine; type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(flags))
			{
				if (field.IsInitOnly || field.IsLiteral)
					continue;
				field.SetValue(copy, field.GetValue(original));
			}
		}

		return copy;
	}

	/// <summary>
	/// Depth-first search of the descendants (not the root) for an exact name.
	/// </summary>
	public static Transform FindChildTransformWithName(Transform parent, string name)
	{
		if (parent == null)
			return null;

		for (int i = 0; i < parent.childCount; ++i)
		{
			Transform child = parent.GetChild(i);
			if (child.name == name)
				return child;

			Transform found = FindChildTransformWithName(child, name);
			if (found != null)
				return found;
		}

		return null;
	}

	public static GameObject FindChildWithName(Transform parent, string name)
	{
		Transform found = FindChildTransformWithName(parent, name);
		return found != null ? found.gameObject : null;
	}

	/// <summary>
	/// Depth-first search of the descendants for a name, ignoring case.
	/// </summary>
	public static GameObject FindChildWithIgnoreCaseName(Transform parent, string name)
	{
		if (parent == null)
			return null;

		for (int i = 0; i < parent.childCount; ++i)
		{
			Transform child = parent.GetChild(i);
			if (string.Equals(child.name, name, StringComparison.OrdinalIgnoreCase))
				return child.gameObject;

			GameObject found = FindChildWithIgnoreCaseName(child, name);
			if (found != null)
				return found;
		}

		return null;
	}

	/// <summary>
	/// First direct child whose name contains the text, or null.
	/// </summary>
	public static GameObject FindDirectChildIncludeName(Transform parent, string part)
	{
		if (parent == null)
			return null;

		for (int i = 0; i < parent.childCount; ++i)
		{
			Transform child = parent.GetChild(i);
			if (child.name.Contains(part))
				return child.gameObject;
		}

		return null;
	}

	/// <summary>
	/// Every descendant of the root (the root itself excluded), parents before their children.
	/// </summary>
	public static List<GameObject> FindChildren(Transform parent)
	{
		List<GameObject> children = new List<GameObject>();
		CollectChildren(parent, null, children);
		return children;
	}

	/// <summary>
	/// Every descendant whose name contains the text.
	/// </summary>
	public static List<GameObject> FindChildrenIncludeName(Transform parent, string part)
	{
		List<GameObject> children = new List<GameObject>();
		CollectChildren(parent, part, children);
		return children;
	}

	private static void CollectChildren(Transform parent, string part, List<GameObject> children)
	{
		if (parent == null)
			return;

		for (int i = 0; i < parent.childCount; ++i)
		{
			Transform child = parent.GetChild(i);
			if (part == null || child.name.Contains(part))
				children.Add(child.gameObject);

			CollectChildren(child, part, children);
		}
	}

	/// <summary>
	/// Calls back after the given seconds of tween time, handing the parameters to the callback
	/// as the completed tween's parms.
	/// </summary>
	public static void DelayedCall(float delay, TweenDelegate.TweenCallbackWParms callback, params object[] parms)
	{
		HOTween.To(new DelayTimer(), delay, new TweenParms().Prop("elapsed", 1f).OnComplete(callback, parms));
	}

	/// <summary>
	/// The object a delayed call tweens: its value only measures the passing time.
	/// </summary>
	private class DelayTimer
	{
		public float elapsed;
	}

	#endregion

	#region Blur

	/// <summary>
	/// The blur plane is drawn only on the high graphics quality (2).
	/// </summary>
	public static bool CanBlur()
	{
		return GameConfig.instance.optionGraphicQuality >= 2;
	}

	/// <summary>
	/// Whether the full-screen blur plane is shown. Drawing it is the renderer's work.
	/// </summary>
	private static bool blurPlaneOn;

	public static void SetBlurPlane(bool isOn)
	{
		blurPlaneOn = isOn;
	}

	#endregion

	#region Numbers

	/// <summary>
	/// Inclusive on both ends: RandomRange(0, 2) gives 0, 1 or 2.
	/// </summary>
	public static int RandomRange(int min, int max)
	{
		return UnityEngine.Random.Range(min, max + 1);
	}

	/// <summary>
	/// True with the given chance in percent.
	/// </summary>
	public static bool PassProbability(int percent)
	{
		return UnityEngine.Random.Range(0, 100) < percent;
	}

	/// <summary>
	/// Clamps value into [min, max].
	/// </summary>
	public static T MinMax<T>(T min, T value, T max) where T : IComparable<T>
	{
		if (value.CompareTo(min) < 0)
			return min;
		if (value.CompareTo(max) > 0)
			return max;
		return value;
	}

	/// <summary>
	/// Past max goes back to min and below min to max (one step, as turn rotation needs).
	/// </summary>
	public static int Wrap(int min, int value, int max)
	{
		if (value > max)
			return min;
		if (value < min)
			return max;
		return value;
	}

	public static float Floor(float value)
	{
		return (float)Math.Floor(value);
	}

	/// <summary>
	/// Floors to two decimals: 3.456 gives 3.45.
	/// </summary>
	public static float Floor2(float value)
	{
		return (float)(Math.Floor(value * 100.0) / 100.0);
	}

	public static bool IsEqualFloat(float a, float b)
	{
		return Math.Abs(a - b) < 0.00001f;
	}

	/// <summary>
	/// Angle in degrees (-180..180) of the vector from 'to' towards 'from', measured from +x.
	/// </summary>
	public static float GetAngle(Vector2 from, Vector2 to)
	{
		return (float)(Math.Atan2(from.y - to.y, from.x - to.x) * 180.0 / Math.PI);
	}

	/// <summary>
	/// True when the two flag values share a bit.
	/// </summary>
	public static bool HasFlag<T>(T value, T flag) where T : struct, IConvertible
	{
		return (Convert.ToInt64(value) & Convert.ToInt64(flag)) != 0;
	}

	#endregion

	#region Enums and types

	public static T ConvertEnumType<T>(object value)
	{
		return (T)Enum.ToObject(typeof(T), value);
	}

	/// <summary>
	/// Name of the enum value for a raw number; a number with no name gives its digits.
	/// </summary>
	public static string GetEnumName(Type enumType, object value)
	{
		return Enum.ToObject(enumType, value).ToString();
	}

	public static int GetEnumCount(Type enumType)
	{
		return Enum.GetValues(enumType).Length;
	}

	/// <summary>
	/// Concrete classes of the base type's assembly that derive from it, in declaration order.
	/// </summary>
	public static List<Type> GetDerivedTypes(Type baseType)
	{
		List<Type> types = new List<Type>();
		foreach (Type type in baseType.Assembly.GetTypes())
		{
			if (type.IsClass && !type.IsAbstract && type.IsSubclassOf(baseType))
				types.Add(type);
		}
		return types;
	}

	#endregion

	#region Time

	private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>Server unix time (seconds) at the last synchronisation; 0 before any.</summary>
	public static uint lastServerTime;
	/// <summary>Device unix time (seconds) at the last synchronisation.</summary>
	public static uint lastGetServerTime;
	/// <summary>Server time of the last login time check.</summary>
	public static uint CheckLoginTimeStamp;
	/// <summary>Minutes between the server's time zone for the account and the device's.</summary>
	public static int serverTimeOffset;

	/// <summary>Seconds between two login time checks.</summary>
	private const uint PingCheckLoginInterval = 60;

	private static DateTime _userLoginLocalTime = DateTime.MinValue;
	private static float _loginRealtime;

	/// <summary>
	/// The account's local time the server sent at login; setting it starts the game clock.
	/// </summary>
	public static DateTime userLoginLocalTime
	{
		get { return _userLoginLocalTime; }
		set
		{
			_userLoginLocalTime = value;
			_loginRealtime = Time.realtimeSinceStartup;
		}
	}

	/// <summary>
	/// The login time in UTC, or DateTime.MinValue before login.
	/// </summary>
	public static DateTime userLoginUniversalTime
	{
		get
		{
			if (_userLoginLocalTime == DateTime.MinValue)
				return DateTime.MinValue;

			return DateTime.SpecifyKind(_userLoginLocalTime.AddMinutes(-GetGameTimeZoneOffset()), DateTimeKind.Utc);
		}
	}

	/// <summary>
	/// Seconds since 1970-01-01 UTC; a local or unspecified time is converted to UTC first.
	/// </summary>
	public static uint ToUnixTimeStamp(DateTime time)
	{
		return (uint)(time.ToUniversalTime() - UnixEpoch).TotalSeconds;
	}

	/// <summary>
	/// Server unix time now: the last server time plus the device time passed since; the device
	/// time while the server has not been asked yet.
	/// </summary>
	public static uint getServetTime()
	{
		uint deviceNow = ToUnixTimeStamp(DateTime.Now);
		if (lastServerTime == 0)
			return deviceNow;

		return lastServerTime + (deviceNow - lastGetServerTime);
	}

	public static DateTime getServetDatime()
	{
		return UnixEpoch.AddSeconds(getServetTime());
	}

	/// <summary>
	/// UTC now by the server's clock.
	/// </summary>
	public static DateTime GetUtcNow()
	{
		return getServetDatime();
	}

	/// <summary>
	/// UTC now by the device's clock.
	/// </summary>
	public static DateTime GetUtcDeviceTime()
	{
		return DateTime.UtcNow;
	}

	/// <summary>
	/// The login time in UTC plus the real time played since, or DateTime.MinValue before login.
	/// </summary>
	public static DateTime GetCurrentTimeAsUniversalTimeFromGamsStart()
	{
		DateTime loginTime = userLoginUniversalTime;
		if (loginTime == DateTime.MinValue)
			return DateTime.MinValue;

		return loginTime.AddSeconds(Time.realtimeSinceStartup - _loginRealtime);
	}

	/// <summary>
	/// The device's offset from UTC in minutes (540 for UTC+9).
	/// </summary>
	public static int GetUtcOffset()
	{
		return (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalMinutes;
	}

	/// <summary>
	/// The game's offset from UTC in minutes: the device's, moved by the server's offset.
	/// </summary>
	public static int GetGameTimeZoneOffset()
	{
		return GetUtcOffset() + serverTimeOffset;
	}

	/// <summary>
	/// Minutes as "+hh:mm" / "-hh:mm": 540 gives "+09:00".
	/// </summary>
	public static string GetUtcOffsetString(int offsetMinutes)
	{
		int minutes = Math.Abs(offsetMinutes);
		return string.Format("{0}{1:00}:{2:00}", offsetMinutes < 0 ? "-" : "+", minutes / 60, minutes % 60);
	}

	/// <summary>
	/// Days from the given day to the next given weekday, 0 when it is that weekday.
	/// </summary>
	public static int FindDayOfWeek(DateTime from, DayOfWeek dayOfWeek)
	{
		return ((int)dayOfWeek - (int)from.DayOfWeek + 7) % 7;
	}

	/// <summary>
	/// True once the check interval has passed since the last login time check, which then
	/// counts from now.
	/// </summary>
	public static bool isPingCheckLogin()
	{
		uint now = getServetTime();
		if (now - CheckLoginTimeStamp < PingCheckLoginInterval)
			return false;

		CheckLoginTimeStamp = now;
		return true;
	}

	private static readonly Regex DateTimePattern = new Regex(@"\d{4}[-./]\d{1,2}[-./]\d{1,2}(\s+\d{1,2}:\d{2}(:\d{2})?)?");
	private static readonly string[] DateTimeFormats =
	{
		"yyyy-M-d", "yyyy.M.d", "yyyy/M/d",
		"yyyy-M-d H:mm", "yyyy.M.d H:mm", "yyyy/M/d H:mm",
		"yyyy-M-d H:mm:ss", "yyyy.M.d H:mm:ss", "yyyy/M/d H:mm:ss",
	};

	/// <summary>
	/// Rewrites every date (and time) written as "yyyy-MM-dd HH:mm" (or with '.' or '/') in the
	/// text in the short date and time pattern of the culture.
	/// </summary>
	public static string CulturizeDateTimeString(string text, string cultureName)
	{
		if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(cultureName))
			return text;

		CultureInfo culture = new CultureInfo(cultureName);
		return DateTimePattern.Replace(text, delegate(Match match)
		{
			DateTime time;
			string value = Regex.Replace(match.Value, @"\s+", " ");
			if (!DateTime.TryParseExact(value, DateTimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
				return match.Value;

			string pattern = match.Groups[1].Success
				? culture.DateTimeFormat.ShortDatePattern + " " + culture.DateTimeFormat.ShortTimePattern
				: culture.DateTimeFormat.ShortDatePattern;
			return time.ToString(pattern, culture);
		});
	}

	#endregion

	#region Files and cache

	/// <summary>
	/// Whether the file exists; unless ignoreCase, the file name must match in case too, as on
	/// the device's case-sensitive storage.
	/// </summary>
	public static bool DoesFileExist(string path, bool ignoreCase)
	{
		if (string.IsNullOrEmpty(path) || !File.Exists(path))
			return false;
		if (ignoreCase)
			return true;

		string directory = Path.GetDirectoryName(path);
		string fileName = Path.GetFileName(path);
		foreach (string entry in Directory.GetFiles(string.IsNullOrEmpty(directory) ? "." : directory))
		{
			if (Path.GetFileName(entry) == fileName)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Lower-cases the part of the path after its "/Resources/" folder:
	/// ".../Resources/DataTable/Item" gives ".../Resources/datatable/item".
	/// </summary>
	public static string ToLowerUnderResources(string path)
	{
		const string folder = "/Resources/";
		int index = path.IndexOf(folder, StringComparison.OrdinalIgnoreCase);
		if (index < 0)
			return path;

		int start = index + folder.Length;
		return path.Substring(0, start) + path.Substring(start).ToLowerInvariant();
	}

	/// <summary>
	/// Frees loaded resources: the asset bundles and the asset cache when asked, then every
	/// unused asset and the garbage.
	/// </summary>
	public static void ClearCache(bool unloadAssetBundles, bool clearLoadedAssets)
	{
		if (unloadAssetBundles)
			AssetBundleManager.instance.UnloadAssetBundles();
		if (clearLoadedAssets)
			ResourceManager.ClearLoadedAssetBundles();

		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	#endregion

	#region Encryption

	/// <summary>
	/// AES-256 CBC with PKCS7 padding, key and IV given as UTF-8 text, as the packets use.
	/// </summary>
	private static Aes CreateAes(string key, string iv)
	{
		Aes aes = Aes.Create();
		aes.KeySize = 256;
		aes.BlockSize = 128;
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		aes.Key = Encoding.UTF8.GetBytes(key);
		aes.IV = Encoding.UTF8.GetBytes(iv);
		return aes;
	}

	/// <summary>
	/// UTF-8 text encrypted and written as base64.
	/// </summary>
	public static string EncryptString(string text, string key, string iv)
	{
		using (Aes aes = CreateAes(key, iv))
		using (ICryptoTransform encryptor = aes.CreateEncryptor())
		{
			byte[] plain = Encoding.UTF8.GetBytes(text);
			byte[] encrypted = encryptor.TransformFinalBlock(plain, 0, plain.Length);
			return Convert.ToBase64String(encrypted);
		}
	}

	public static string DecryptString(string text, string key, string iv)
	{
		using (Aes aes = CreateAes(key, iv))
		using (ICryptoTransform decryptor = aes.CreateDecryptor())
		{
			byte[] encrypted = Convert.FromBase64String(text);
			byte[] plain = decryptor.TransformFinalBlock(encrypted, 0, encrypted.Length);
			return Encoding.UTF8.GetString(plain);
		}
	}

	/// <summary>
	/// Reads an encrypted file and gives its decrypted bytes.
	/// </summary>
	public static void DecryptFile(string path, out byte[] buffer, string key, string iv)
	{
		byte[] encrypted = File.ReadAllBytes(path);
		using (Aes aes = CreateAes(key, iv))
		using (ICryptoTransform decryptor = aes.CreateDecryptor())
		{
			buffer = decryptor.TransformFinalBlock(encrypted, 0, encrypted.Length);
		}
	}

	#endregion
}
