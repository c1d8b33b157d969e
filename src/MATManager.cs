/*
 * Provides one instance, created eagerly through a private constructor and a static readonly
 * field. SetUserID, SetDeepLink and MeasureEvent have empty bodies, so every call returns without
 * effect. MATMeasureType lists the event kinds that MeasureEvent accepts.
 */
using UnityEngine;

public class MATManager
{
    private MATManager() { }

    private static readonly MATManager _instance = new MATManager();
    public static MATManager instance { get { return _instance; } }

    public void SetUserID(string userId = "")
    {
    }

    public void SetDeepLink(string url = "")
    {
    }

    public void MeasureEvent(MATMeasureType measureType, params object[] values)
    {
    }

    public enum MATMeasureType
    {
        ContentDownloadStart,
        ContentDownloadEnd,
        Login,
        Registration,
        TutorialComplete,
        ClearedDungeon_2_4,
        Purchase
    };
}
