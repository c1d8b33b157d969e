using UnityEngine;
using CsvHelper;
using UnityEngine.Serialization;
#if UNITY_EDITOR
using UnityEditor;
#endif


public class WorldBossWreckTableManager_CN : WorldBossWreckTableManager {

}
