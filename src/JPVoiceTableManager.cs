/*
 * Drives creature voice playback from a voice table asset that is loaded lazily from a fixed asset
 * bundle, and plays one of the numbered logo or title clips found under Resources. PlayJPVoice
 * maps a creature ID to a voice row, picks one of up to two clip names and hands it to
 * SoundManager. Hit and Death voices are recorded per creature, so each plays once until
 * JPVoiceRefresh clears the lists. The index and field lookups and the ES2 cache methods all work
 * on the same _data array.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class JPVoiceTableManager : ScriptableObject 
{
	[SerializeField]
	private JPVoiceTable[] _data;

	public JPVoiceTable[] data{ get { return _data; } }

	/// <summary>
	/// Creature IDs that have already played their Hit or Death voice; these are private and not
	/// marked SerializeField, so only the constructor creates them.
	/// </summary>
	private List<int> hitVoicePlayed;
	private List<int> deathVoicePlayed;

	private static JPVoiceTableManager _instance;

	public JPVoiceTableManager()
	{
		// set to empty array
		this._data = new JPVoiceTable[0];
		hitVoicePlayed = new List<int>();
		deathVoicePlayed = new List<int>();
	}

	public static JPVoiceTableManager instance{ get{ return LoadInstance(); } }
	private static JPVoiceTableManager LoadInstance()
	{
		if(_instance == null)
		{
			// 1. 에셋번들 정보
			string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "jpvoicetable_cn", false);

			// 2. 리소스 로딩
			_instance = ResourceManager.LoadResourceFromAssetBundle<JPVoiceTableManager>(bundlePath, "jpvoicetable_cn", false);
		}		
		return _instance;
	}

	public void PlayJPVoice(int creatureID, JPVoiceType type)
	{
		if (GameConfig.instance.optoinSoundSpeak == 0){
			return;
		}
		// Only Hit and Death are deduplicated; any other type plays every time.
		if (type == JPVoiceType.Hit && hitVoicePlayed.Contains(creatureID)) {
			return;
		}
		//죽음일때 이미 플레이 했는지 체크
		if (type == JPVoiceType.Death && deathVoicePlayed.Contains(creatureID)) {
			return;
		}

		var creatureData = CreatureDataManager.GetData(creatureID);
		int voiceDataIndex = -1;
		// These three creature IDs share voice row 999 instead of taking a numbering from
		// GameRule.GetCreatureNumbering.
		if(creatureID == 1310721	//조우 일반
			||creatureID == 1310722	//조우 강
			||creatureID == 1310723	//조우 보스
		)
		{
			voiceDataIndex = 999;
		}
		else
		{
			var creatureNumberingInfo = GameRule.GetCreatureNumbering(creatureID);
			voiceDataIndex = creatureNumberingInfo.numbering;
		}

		if (creatureData == null) {
			return;
		}
		if (Global.IsInvalidValue(voiceDataIndex)) {
			return;
		}

		JPVoiceTable voice = null;
		var currentVoice = new string[2];
		// The scan does not stop at a match, so when several rows share the same creature and
		// type, the last one supplies both voice names.
		for (int i = 0; i < instance.data.Length; i++) {
			var target = instance.data[i];
		
			if (target.creatureNo == voiceDataIndex && target.voiceType == (int)type) {
				voice = target;
				currentVoice[0] = target.speakVoice1;
				currentVoice[1] = target.speakVoice2;
			}
		}
		
		if (voice != null) {
			var randVoice = -1;
			// A second name of "-1" means only the first voice exists, so index 0 is used.
			if (currentVoice[1] == "-1")
			{
				randVoice = 0;
			} else {
				randVoice = UtilFunc.RandomRange(0, 1);
			}
			SoundManager.instance.PlayJPVoice(currentVoice[randVoice]);

			// A creature is recorded only after a voice was found and played, so a creature with
			// no matching row is tried again next time.
			if (type == JPVoiceType.Hit){
				hitVoicePlayed.Add(creatureID);
			}
			if (type == JPVoiceType.Death){
				deathVoicePlayed.Add(creatureID);
			}
		}
	}

	public void JPVoiceRefresh()
	{
		hitVoicePlayed.Clear();
		deathVoicePlayed.Clear();
	}

	public static JPVoiceTable GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}

	public static JPVoiceTable GetDataWithValue(int fieldNo, object value)
	{
		foreach (var data in instance.data) {
			var currentValue = data.GetValueAtIndex(fieldNo);
			if (currentValue.ToString() == value.ToString()) {
				return data;
			}
		}
		return null;
	}

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		for (int i = 0; i < instance.data.Length; i++) {
			var target = instance.data[i];
			if (target == null) {
				continue;
			}

			var currentValue = target.GetValueAtIndex(fieldNo);
			if (currentValue.ToString() == value.ToString()) {
				return i;
			}
		}

		return -1;
	}

	#region DataCache
	public void SaveDataCache()
	{
		// 1. Serialize Data
		var jsonString = UtilFunc.JsonSerialize(_data);

		// 2. Save
		var fileName = GetCacheFileName();
		ES2.Save(jsonString, fileName);	
	}

	public void LoadDataCache()
	{
		// 1. Has Cache File
		var fileName = GetCacheFileName();
		if (ES2.Exists(fileName) == false) {
			return;
		}

		// 2. Deserialize Data
		string jsonString = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<JPVoiceTable[]>(jsonString);		

	}

	public bool IsHaveDataCache()
	{
		var fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName()
	{
		var cacheName = "JPVoiceTable_CN";
		return cacheName;
	}
	#endregion

	#region 메인씬 로고 음성	
	public enum LogoVoiceType : int
	{
		Logo,
		Title			
	}
	private static GameObject voiceGO;
	private static int randIndex = - 1;

	public static void PlayLogoVoice(LogoVoiceType voiceType)
	{
		var path = "DefineResources/Voice_CN";
		var logoName = string.Empty;
		if (voiceType == LogoVoiceType.Logo) {
			logoName = "Logo";
		}
		else if (voiceType == LogoVoiceType.Title) {
			logoName = "Title";
		}

		var voiceClipPath = string.Format ("{0}/{1}", path, logoName);
		var clipList = new List<AudioClip> ();
		// Loads clips numbered from 01 upward, e.g. "DefineResources/Voice_CN/Logo01", then
		// "Logo02", and stops at the first number that fails to load, so a gap ends the list.
		for (var i = 1; ; i++) {

			var fullPath = string.Format ("{0}{1:D2}", voiceClipPath, i);
			var voiceClip = Resources.Load (fullPath, typeof(AudioClip)) as AudioClip;
			if (voiceClip == null) {
				break;
			}
			clipList.Add(voiceClip);
		}

		if (clipList.Count == 0) {
			return;
		}

		// randIndex is static and is replaced only when Global.IsInvalidValue rejects it, so an
		// index picked on one call carries over to later Logo and Title calls.
		if (Global.IsInvalidValue (randIndex)) {
			randIndex = UtilFunc.RandomRange (0, clipList.Count - 1);
		}

		// A Title call is skipped while the previous voice object is still alive; Unity's null
		// check turns true once the delayed Destroy has run.
		if (voiceType == LogoVoiceType.Title && voiceGO != null) {
			//중복 실행 방지
			return;
		}

		voiceGO = new GameObject ();
		voiceGO.transform.localPosition = new Vector3 (-1000f, 0, 0);
		var audioSource = voiceGO.AddComponent< AudioSource> ();

		audioSource.clip = clipList [randIndex];
		audioSource.volume = 1.0f;
		audioSource.Play();

		// The temporary object is destroyed after the clip's length in seconds.
		GameObject.Destroy (voiceGO, clipList [randIndex].length);
		clipList.Clear ();
	}
	#endregion
}
