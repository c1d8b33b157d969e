using UnityEngine;
using CsvHelper;
using UnityEngine.Serialization;
#if UNITY_EDITOR
using UnityEditor;
#endif


public class WorldBossRewardManager_CN : WorldBossRewardManager {

}
