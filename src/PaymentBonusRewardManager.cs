/*
 * Lazily loads the payment bonus reward table from an asset bundle chosen by the configured
 * language, falls back to Chinese_CN, and reloads the table when the language-update event fires.
 * Rows can be found by popup and reward number, by event and reward number, by event alone (taking
 * the last row), or by event and condition count. Each search returns the first matching row in
 * table order, or null. A fixed-name ES2 cache can store the array and restore it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PaymentBonusRewardManager : ScriptableObject {

	private static PaymentBonusRewardManager _instance;

	[SerializeField]
	private PaymentBonusReward[] _data = new PaymentBonusReward[0];
	public PaymentBonusReward[] data{ get { return _data; } }

	public static PaymentBonusRewardManager instance{ get{ return LoadInstance(); } }

	private static PaymentBonusRewardManager LoadInstance()
	{
		if(_instance == null) {
			// 1. 사용자 언어에 맞는 리소스로 시도
			_instance = CreateInstanceWithLanguage(GameConfig.instance.language);

			// 2. 실패하면 기본 언어(중국어)로 시도
			if(_instance == null){
				_instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);
			}

			// 3. 리로드 이벤트
			if(_instance != null){
				EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
			}			
		}		
		return _instance;
	}

	private static PaymentBonusRewardManager CreateInstanceWithLanguage(VALRITOLanguage language)
	{
		// 1. 에셋번들 정보
		string assetBundleName = ( language == VALRITOLanguage.Chinese_CN ? "paymentbonusreward_cn" : ("paymentbonusreward_cn"+language.ToString()) );
		string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", assetBundleName, false);

		// 2. 리소스 로딩
		return ResourceManager.LoadResourceFromAssetBundle<PaymentBonusRewardManager>(bundlePath, assetBundleName, false);
	}

	public PaymentBonusReward GetPaymentBonusReward(int popupID,int rewardNumber)
	{
		for (var i = 0; i < data.Length; i++) {
			var target = data [i];
			if (popupID != target.popupId) {
				continue;
			}
			if (rewardNumber != target.rewardNum) {
				continue;
			}
			return target;
		}

		return null;
	}

	public PaymentBonusReward GetPaymentBonusRewardByEventID(int eventID, int rewardNumber = 1, bool isMaxNum = false )
	{
		// With isMaxNum set, rewardNumber is ignored and the last row for the event in table order
		// is returned, not the one with the highest rewardNum.
		if (isMaxNum) {
			var tempList = new List<PaymentBonusReward> ();
			for (var i = 0; i < data.Length; i++) {
				var target = data [i];
				if (eventID != target.eventNum) {
					continue;
				}
				tempList.Add (target);
			}

			if (tempList.Count > 0) {
				return tempList [tempList.Count - 1];
			}

		} else {
			// Without isMaxNum, both the event and the reward number must match; rewardNumber
			// defaults to 1.
			for (var i = 0; i < data.Length; i++) {
				var target = data [i];
				if (eventID != target.eventNum) {
					continue;
				}
				if (rewardNumber != target.rewardNum) {
					continue;
				}
				return target;
			}
		}

		return null;
	}



	//popupId는 사용하지 않고 이벤트 번호와 조건 횟수로 데이타를 가져온다.
	public PaymentBonusReward GetPaymentBonusRewardByConditionCount(int eventID, int rewardConditionCount)
	{
		for (var i = 0; i < data.Length; i++) {
			var target = data [i];
			if (eventID != target.eventNum)
			{
				continue;
			}
			if (rewardConditionCount != target.rewardConditionCount)
			{
				continue;
			}
			return target;
		}
		return null;
	}



	/// <summary>
	/// Matches on popupId only, so when a popup has several reward rows, the first one in the table
	/// is returned.
	/// </summary>
	public static PaymentBonusReward GetData(int id)
	{
		foreach (var data in instance.data) {
			if (data.popupId == id) {
				return data;
			}
		}
		return null;
	}

	public static PaymentBonusReward GetDataAtIndex(int index)
	{
		if (index >= 0 && index < instance.data.Length) {
			return instance.data[index];
		}
		return null;
	}

	public static PaymentBonusReward GetDataWithValue(int fieldNo, object value)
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

	private void OnUnload()
	{
		if (_instance != null) {
			// 리로드 이벤트
			EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;

			_instance = null;
			Resources.UnloadUnusedAssets();
		}
		LoadInstance();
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
		// Without a cache file the current rows stay in place.
		if (ES2.Exists(fileName) == false) {
			return;
		}

		// 2. Deserialize Data
		string jsonString = ES2.Load<string>(fileName);
		_data = UtilFunc.JsonDeserialize<PaymentBonusReward[]>(jsonString);		

	}

	public bool IsHaveDataCache()
	{
		var fileName = GetCacheFileName();
		return ES2.Exists(fileName);
	}

	private string GetCacheFileName()
	{
		var cacheName = "PaymentBonusReward_CN";
		return cacheName;
	}
	#endregion
}
