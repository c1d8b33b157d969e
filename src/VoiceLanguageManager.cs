/*
 * Tracks which voice languages can be downloaded and how large each one's pending patch is, using
 * the VoicePatchManager table and a patched-version number read from a file. The selected voice
 * language is stored with ES2 and loaded on first use. RefreshData runs when the lazily created
 * singleton is built and can be called again to rebuild the lists. Static methods convert between
 * VoiceLanguageType, VALRITOLanguage and patch table columns.
 */
using UnityEngine;
using System.Collections.Generic;

public class VoiceLanguageManager
{
	#region member variables
	private static VoiceLanguageManager _instance;
	private List<VoiceLanguageType> _downloadableVoiceLanguages = new List<VoiceLanguageType>();
	private Dictionary<VoiceLanguageType, int> _voiceLanguageSizeMap = new Dictionary<VoiceLanguageType, int>();
	private Dictionary<VoiceLanguageType, int> _voiceLanguageDegreeMap = new Dictionary<VoiceLanguageType, int>();
	#endregion member variables

	#region constructors
	private VoiceLanguageManager()
	{
		RefreshData();
	}
	#endregion constructors

	#region properties
	/// <summary>
	/// Invalid marks a value not yet loaded. The getter reads the stored int once, or falls back to
	/// Chinese_CN, and the setter writes to storage on every assignment.
	/// </summary>
	private static VoiceLanguageType _currentVoiceLanguageType = VoiceLanguageType.Invalid;
	public static VoiceLanguageType currentVoiceLanguageType
	{
		get {
			if (_currentVoiceLanguageType == VoiceLanguageType.Invalid) {
				if (ES2.Exists(Global.tagCurrentVoiceLanguage)) {
					_currentVoiceLanguageType = (VoiceLanguageType)ES2.Load<int>(Global.tagCurrentVoiceLanguage);
				} else {
					_currentVoiceLanguageType = VoiceLanguageType.Chinese_CN;
				}
			}

			return _currentVoiceLanguageType;
		}
		set {
			_currentVoiceLanguageType = value;
			ES2.Save<int>((int)value, Global.tagCurrentVoiceLanguage);
		}
	}

	public static VALRITOLanguage currentVoiceLanguage
	{
		get {
			return GetVALRITOLanguageFromVoiceLanguageType (currentVoiceLanguageType);
		}
	}

	/// <summary>
	/// Gets the instance.
	/// </summary>
	public static VoiceLanguageManager instance
	{
		get {
			if (_instance == null)
				_instance = new VoiceLanguageManager();
			return _instance;
		}
	}
	#endregion properties

	#region public static methods

	public static VALRITOLanguage GetVALRITOLanguageFromVoiceLanguageType(VoiceLanguageType type)
	{
		// Returns Chinese_CN for every input.
		return VALRITOLanguage.Chinese_CN;
	}

	public static VoiceLanguageType GetVoiceLanguageTypeFromVALRITOLanguage(VALRITOLanguage language)
	{
		switch (language) {
		case VALRITOLanguage.Korean:
			return VoiceLanguageType.Korean;
		case VALRITOLanguage.English:
			return VoiceLanguageType.English;
		case VALRITOLanguage.Japanese:
			return VoiceLanguageType.Japanese;
		case VALRITOLanguage.Chinese:
			return VoiceLanguageType.Chinese;
		case VALRITOLanguage.Chinese_CN:
			return VoiceLanguageType.Chinese_CN;
		}
						
		return VoiceLanguageType.None;
	}

	// Column index of voice patch data
	public static VALRITOLanguage GetVALRITOLanguageFromVoicePatchAsset(int column)
	{
		switch (column) {
		case 1:
			return VALRITOLanguage.Korean;
		case 2:
			return VALRITOLanguage.English;
		case 3:
			return VALRITOLanguage.Japanese;
		case 4:
			return VALRITOLanguage.Chinese;
		case 5:
			return VALRITOLanguage.Thai;
		case 6:
			return VALRITOLanguage.German;
		case 7:
			return VALRITOLanguage.Spanish;
		case 8:
			return VALRITOLanguage.Chinese_CN;
		}
						
		return VALRITOLanguage.None;
	}

	/// <summary>
	/// Only columns 1 to 4 and column 8 map to a type; the rest, including 5 to 7, return None.
	/// </summary>
	public static VoiceLanguageType GetVoiceLanguageTypeFromVoicePatchAsset(int column)
	{
		switch (column) {
		case 1:
			return VoiceLanguageType.Korean;
		case 2:
			return VoiceLanguageType.English;
		case 3:
			return VoiceLanguageType.Japanese;
		case 4:
			return VoiceLanguageType.Chinese;
		case 8:
			return VoiceLanguageType.Chinese_CN;
		}
						
		return VoiceLanguageType.None;
	}
	#endregion

	#region public methods
	public void RefreshData() 
	{
		_downloadableVoiceLanguages.Clear ();
		_voiceLanguageSizeMap.Clear ();
		_voiceLanguageDegreeMap.Clear ();

		int count = VoicePatchManager.instance.data.Length;
		for (int j=0; j<count; ++j) {
			int id = VoicePatchManager.GetDataAtIndex(j).id;
			// Only column 8 is processed. A cell value of 0xFF skips the row, and only types whose
			// integer value is 0 to 4 are kept.
			for (int i=1; i<=8; ++i) {
				if (i != 8)
					continue;
				int size = VoicePatchManager.GetDataAtIndex(j).GetIntValueAtIndex(i);
				if(size == 0xFF)  // 255
					continue;		

				VoiceLanguageType voiceLanguage = GetVoiceLanguageTypeFromVoicePatchAsset(i);
				if ((int)voiceLanguage < 0 || (int)voiceLanguage > 4) // Only 0~4 is valid.
					continue;
				
				if (!_downloadableVoiceLanguages.Contains(voiceLanguage))
					_downloadableVoiceLanguages.Add(voiceLanguage);

				// The patched version is read once per language, and from the same file for every
				// language.
				if (!_voiceLanguageDegreeMap.ContainsKey (voiceLanguage)) {
					VALRITOLanguage voicePatchedLanguage = GetVALRITOLanguageFromVoiceLanguageType(voiceLanguage);
					int voicePatchedVersion = (int)ResourceManager.GetVersionInfoFromFile(Global.defaultDataPath + "/VoiceResources/PatchedVersion.0.txt");
					_voiceLanguageDegreeMap.Add (voiceLanguage, voicePatchedVersion);
				}

				// Rows with an id at or below the patched version add 0, so only newer rows count.
				// For example, version 3 with rows 1 to 5 sized 10 to 50 gives 40 + 50 = 90.
				if (id <= _voiceLanguageDegreeMap[voiceLanguage])
					size = 0;

				if (_voiceLanguageSizeMap.ContainsKey(voiceLanguage))
					_voiceLanguageSizeMap[voiceLanguage] += size;
				else
					_voiceLanguageSizeMap.Add(voiceLanguage, size);
			}
		}

		int totalVoicePatchVersion = 0;
		foreach (int voicePatchedVersion in _voiceLanguageDegreeMap.Values) 
		{
			totalVoicePatchVersion += voicePatchedVersion;
		}
		// A total of 0, which includes the case where no language qualified, resets the saved
		// language to None through the setter.
		if (totalVoicePatchVersion == 0) 
		{
			currentVoiceLanguageType = VoiceLanguageType.None;
		}
	}

	public int GetPatchSize(VoiceLanguageType lang)
	{
		// -1 means the language is not downloadable.
		if (_downloadableVoiceLanguages.Contains (lang))
			return _voiceLanguageSizeMap [lang];
		return -1;
	}

	public bool IsFirstDownload(VoiceLanguageType lang)
	{
		// The result depends only on the patched-version file, not on lang: it is true when the
		// file reads 0 or less.
		VALRITOLanguage voicePatchedLanguage = GetVALRITOLanguageFromVoiceLanguageType(lang);
		int voicePatchedVersion = (int)ResourceManager.GetVersionInfoFromFile(Global.defaultDataPath + "/VoiceResources/PatchedVersion.0.txt");
		if (voicePatchedVersion <= 0) 
			return true;

		return false;
	}

	public int GetPatchSize(VALRITOLanguage lang)
	{
		VoiceLanguageType voiceLanguageType = GetVoiceLanguageTypeFromVALRITOLanguage (lang);
		// Languages outside the 0 to 4 range return -1 before the lookup.
		if ((int)voiceLanguageType < 0 || (int)voiceLanguageType > 4)
			return -1;

		return GetPatchSize (voiceLanguageType);
	}

	#endregion
}
