using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using System.Text;

#if UNITY_EDITOR
using UnityEditor;
#endif
/// <summary>
/// 밖으로 나가는 로그들 전부 콘솔에서 아웃시킴
/// </summary>
public class DebugUI
{
    #region [크래쉬 로그를 위해]
    public static GameLogObject pathLogObj = new GameLogObject();
    public static GameLogObject battleStartAndEndLog = new GameLogObject();
    public static GameLogObject MoribundLog = new GameLogObject();

    static StringBuilder CommonLogTap = new StringBuilder();
    private static float timeLogCurTime;
    private static bool timeLogStarted = false;

    private static Dictionary<SendLogType, StringBuilder> processLogTapDic = new Dictionary<SendLogType, StringBuilder>();
    private static Dictionary<SendLogType, Queue<string>> logQueueDic = new Dictionary<SendLogType, Queue<string>>();
    private static Dictionary<SendLogType, bool> sendLog = new Dictionary<SendLogType, bool>();

    public enum SendLogType
    {
        None,
        TurnEnd,
        MapObjSeqAction,
        AttackEnd
    }

    [Conditional("VALRITO_DEBUG")]
    public static void LogForLearn(string message, int logLevel = 0)
    {

    }

    [Conditional("VALRITO_DEBUG")]
    public static void LogForLearn(string meesage, DebugColor color)
    {
    }

    [Conditional("VALRITO_DEBUG")]
    public static void Log(string meesage, DebugColor color)
    {
    }

    [Conditional("VALRITO_DEBUG")]
    public static void Log(string message, int logLevel = 0)
    {
    }

    [Conditional("VALRITO_CHEAT")]
    public static void CheatLogError(string message)
    {
        Log(message);
    }

    public static void SendLogAndStackToServer(string message, bool setAdditionalInfo = false, bool setReplay = false)
    {
        if (setAdditionalInfo)
        {
            message = AdditionalInfo(message);
        }
        
        if (setReplay)
        {
            message = string.Format("{0}\nReplay : {1}", message, StatChangeTraceLogManager.instance.CompressedTraceLog());
        }
        
        if (LogReporter.instance != null)
            LogReporter.instance.SendLogToServer(message, UnityEngine.StackTraceUtility.ExtractStackTrace(), LogType.Exception);
    }

    [Conditional("VALRITO_CHEAT")]
    public static void CheatLog(string message)
    {
        Log(message);
    }

    [Conditional("VALRITO_DEBUG")]
    public static void LogCallStack()
    {

    }
    [Conditional("VALRITO_DEBUG")]
    public static void LogWarning(string message)
    {
    }
    [Conditional("VALRITO_DEBUG")]
    public static void LogError(string message)
    {
    }
    [Conditional("VALRITO_DEBUG")]
    public static void LogException(Exception e)
    {
    }

    [Conditional("VALRITO_DEBUG")]
    public static void LogSendPacket(string message)
    {
        if (LogLevel.Instance != null)
        {
            if (!LogLevel.Instance.LogPacket)
                return;
        }

    }

    [Conditional("VALRITO_DEBUG")]
    public static void LogRecivePacket(string message)
    {
        if (LogLevel.Instance != null)
        {
            if (!LogLevel.Instance.LogPacket)
                return;
        }

    }

    [Conditional("VALRITO_DEBUG")]
    public static void LogReward(string message)
    {
        if (LogLevel.Instance != null)
        {
            if (!LogLevel.Instance.LogPacket)
                return;
        }

    }

    [Conditional("VALRITO_DEBUG")]
    public static void LordLog(string meesage, bool addTap = false, bool removeTap = false)
    {
        meesage = string.Format("[LordLog] {0}", meesage);

        if (LogLevel.Instance != null)
        {
            if (LogLevel.Instance.showAll)
            {
            }
            else if (LogLevel.Instance.LordLog)
            {
            }
        }
    }

    [Conditional("VALRITO_DEBUG")]
    public static void GuildLog(string meesage, bool addTap = false, bool removeTap = false)
    {
        meesage = string.Format("[GuildLog] {0}", meesage);
        if (LogLevel.Instance != null)
        {
            if (LogLevel.Instance.showAll)
            {
                 
            }
            else if (LogLevel.Instance.GuildLog)
            {
                
            }
        }
    }

    [Conditional("VALRITO_DEBUG")]
    public static void GuideQuestLog(string meesage, bool addTap = false, bool removeTap = false)
    {
        meesage = string.Format("[GuideQuestLog] {0}", meesage);

        if (LogLevel.Instance != null)
        {
            if (LogLevel.Instance.showAll)
            {
            }
            else if (LogLevel.Instance.showGuide)
            {
            }
        }
    }

    [Conditional("VALRITO_DEBUG")]
    public static void GuideQuestTutorialLog(string meesage, bool addTap = false, bool removeTap = false)
    {
        meesage = string.Format("[GuideQuestTutorialLog] {0}", meesage);

        if (LogLevel.Instance != null)
        {
            if (LogLevel.Instance.showAll)
            {
            }
            else if (LogLevel.Instance.showGuideTutorial)
            {
            }
        }
    }

    [Conditional("VALRITO_DEBUG")]
    public static void PathLog(string meesage, bool addTap = false, bool removeTap = false)
    {
        meesage = string.Format("[PathLog] {0}", meesage);
       
    }

    /// <summary>
    /// 저장된 큐(큐는 내부에서 들고 있다가 서버에 보낼 때만 사용해서 가져와서 보낸 다음 폐기함)를 서버에 보낸다.
    /// </summary>
    /// <param name="errorMsg"></param>
    /// <param name="logQueue"></param>
    public static void SendProcessLog(string errorMsg, Queue<string> logQueue)
    {
        if (logQueue == null)
            return;

        StringBuilder sb = new StringBuilder();

        foreach (var item in logQueue)
        {
            sb.AppendLine(item);
        }

        if (LogReporter.instance != null)
            LogReporter.instance.SendLogToServerLess4Kb(errorMsg, sb.ToString(), UnityEngine.LogType.Exception);
        else
            LogReceiver.instance.SetCrashString(errorMsg, sb.ToString());
    }
    public static void ProcessLogFunctionStart(string meesage, Queue<string> log, StringBuilder ProcessLogTap, int countLimit = 50)
    {
        if (log == null)
            return;

        if (ProcessLogTap == null)
            return;

        StringBuilder stackTrace = new StringBuilder();
        StackTrace st = new StackTrace();
        StackFrame[] frames = st.GetFrames();

        stackTrace.AppendLine(string.Format("\nStack Trace : "));
        for (int i = frames.Length - 1; i > 0; --i)
        {
            stackTrace.AppendLine(frames[i].GetMethod().Name);
        }

        ProcessLogTap.Append("\t");

        ProcessTimeLog(string.Format("{0}{1}[FUNCTION Start] {2}", stackTrace.ToString(), ProcessLogTap.ToString(), meesage), log, countLimit);
        ProcessLogTap.Append("\t");
    }

    public static void ProcessLogFunctionEnd(string meesage, Queue<string> log, StringBuilder ProcessLogTap, int countLimit = 50)
    {
        if (log == null)
            return;

        if (ProcessLogTap == null)
            return;

        if (ProcessLogTap.Length > 0)
            ProcessLogTap.Remove(ProcessLogTap.Length - 1, 1);

        ProcessTimeLog(string.Format("{0}[FUNCTION End] {1}", ProcessLogTap.ToString(), meesage), log, countLimit);

        if (ProcessLogTap.Length > 0)
            ProcessLogTap.Remove(ProcessLogTap.Length - 1, 1);
    }

    public static void ProcessLog(string meesage, Queue<string> log, StringBuilder ProcessLogTap, int countLimit = 50)
    {
        if (log == null)
            return;

        if (ProcessLogTap == null)
            return;

        ProcessTimeLog(string.Format("{0}{1}", ProcessLogTap.ToString(), meesage), log, countLimit);
    }

    private static void ProcessTimeLog(string meesage, Queue<string> log, int countLimit)
    {
        if (log == null)
            return;


        float curTime = Time.time;
        if (timeLogCurTime != curTime)
        {
            if (timeLogStarted == false)
            {
                log.Enqueue("<Time changed===================================================");
                log.Enqueue(string.Format("    {0} time : {1}", meesage, curTime));
                timeLogCurTime = curTime;
                timeLogStarted = true;
            }
            else
            {
                log.Enqueue("===========================================--------------=======>");
                log.Enqueue("<Time changed===================================================");
                log.Enqueue(string.Format("    {0} time : {1}", meesage, curTime));
                timeLogCurTime = curTime;
            }
        }
        else if (log != null)
        {
            log.Enqueue(string.Format("    {0} time : {1}", meesage, curTime));
        }
        CheckLogCount(log, countLimit);
    }

    private static void CheckLogCount(Queue<string> logQueue, int countLimit)
    {
        while (logQueue.Count > countLimit)
        {
            logQueue.Dequeue();
        }
    }

    [Conditional("VALRITO_DEBUG")]
    public static void WorldBossCrystalLog(string meesage, bool addTap = false, bool removeTap = false)
    {
        meesage = string.Format("[WorldBossCrystalLog] {0}", meesage);

        if (LogLevel.Instance != null)
        {
            if (LogLevel.Instance.showAll)
            {

            }
            else if (LogLevel.Instance.WorldBossCrystalLog)
            {

            }
        }
    }

    public static void RemoveDefineLog(string meesage, bool addTap = false, bool removeTap = false)
    {
    }

    [Conditional("VALRITO_DEBUG")]
    public static void WorldBossPartsLog(string meesage, bool addTap = false, bool removeTap = false)
    {
        meesage = string.Format("[WorldBossPartsLog] {0}", meesage);

        if (LogLevel.Instance != null)
        {
            if (LogLevel.Instance.showAll)
            {

            }
            else if (LogLevel.Instance.WorldBossPartsLog)
            {

            }
        }
    }

    [Conditional("VALRITO_DEBUG")]
    public static void WorldBossBattleLog(string meesage, bool addTap = false, bool removeTap = false)
    {
        meesage = string.Format("[WorldBossBattleLog] {0}", meesage);

        if (LogLevel.Instance != null)
        {
            if (LogLevel.Instance.showAll)
            {

            }
            else if (LogLevel.Instance.WorldBossBattleLog)
            {

            }
        }
    }

    [Conditional("VALRITO_DEBUG")]
    public static void WorldBossScoreLog(string meesage, bool addTap = false, bool removeTap = false)
    {
        meesage = string.Format("[WorldBossScoreLog] {0}", meesage);

        if (LogLevel.Instance != null)
        {
            if (LogLevel.Instance.showAll)
            {

            }
            else if (LogLevel.Instance.WorldBossScoreLog)
            {

            }
        }
    }

    [Conditional("LOGIN_Log")]
    public static void PackageLog(string meesage, bool addTap = false, bool removeTap = false)
    {
        meesage = string.Format("[PackageLog] {0}", meesage);
    }

    [Conditional("LOGIN_Log")]
    public static void LoginLog(string meesage, bool addTap = false, bool removeTap = false)
    {
        meesage = string.Format("[LoginLegacyLog] {0}", meesage);
    }

    [Conditional("VALRITO_DEBUG")]
    public static void AggroLog(string meesage, bool addTap = false, bool removeTap = false)
    {
        meesage = string.Format("[AggroLog] {0}", meesage);
        if (LogLevel.Instance != null)
        {
            if (LogLevel.Instance.showAll)
            {
            }
            else if (LogLevel.Instance.AggroLog)
            {
            }
        }
    }


    [Conditional("VALRITO_DEBUG")]
    public static void AbuseLog(string meesage, bool addTap = false, bool removeTap = false)
    {
        meesage = string.Format("[AbuseLog] {0}", meesage);

        if (LogLevel.Instance != null)
        {
            if (LogLevel.Instance.showAll)
            {
            }
            else if (LogLevel.Instance.AbuseLog)
            {
                
            }
        }
    }

    [Conditional("VALRITO_DEBUG")]
    public static void TOGDungeonLog(string meesage, bool addTap = false, bool removeTap = false)
    {
        meesage = string.Format("[TOGDungeonLog] {0}", meesage);        

        if (LogLevel.Instance != null)
        {
            if (LogLevel.Instance.showAll)
            {
                
            }
            else if (LogLevel.Instance.TOGDungeonLog)
            {                
            }                
        }
    }

    [Conditional("VALRITO_DEBUG")]
    public static void BattleStartAndEndLog(string meesage, bool addTap = false, bool removeTap = false)
    {
        meesage = string.Format("[BattleStartAndEndLog] {0}", meesage);
        if (LogLevel.Instance != null)
        {
            if (LogLevel.Instance.showAll || LogLevel.Instance.BattleStartAndEndLog)
            {

            }
            else if (LogLevel.Instance.BattleStartAndEndLogObj)
            {
            }
        }
    }
    [Conditional("VALRITO_DEBUG")]
    public static void BloodCurseLog(string meesage, bool addTap = false, bool removeTap = false)
    {
        meesage = string.Format("[BloodCurseLog] {0}", meesage);
        if (LogLevel.Instance != null)
        {
        }
    }

    [Conditional("VALRITO_DEBUG")]
    public static void HeroInfoLog(string meesage, bool addTap = false, bool removeTap = false)
    {
        meesage = string.Format("[HeroInfoLog] {0}", meesage);
        if (LogLevel.Instance != null)
        {
            if (LogLevel.Instance.showAll)
            {
            }
            else if (LogLevel.Instance.season2HeroInfoLog)
            {
            }
        }
    }

    [Conditional("VALRITO_DEBUG")]
    private static void CommonLogPrivate(string meesage, bool addTap = false, bool removeTap = false, GameLogObject log = null)
    {

    }

    [Conditional("VALRITO_DEBUG")]
    public static void UIDepthLog(GameObject go)
    {
        UIPanel pannel = go.GetComponent<UIPanel>();
        if (pannel != null)
        {
        }
    }

    [Conditional("VALRITO_DEBUG")]
    public static void UIDepthLog(UIPanel panel)
    {
        if (LogLevel.Instance != null)
        {
            if (LogLevel.Instance.showAll)
            {

            }
            else if (LogLevel.Instance.showDepth)
            {
            }
        }
    }

    [Conditional("VALRITO_DEBUG")]
    public static void LogCallStackTemp()
    {
    }

    /// <summary>
    /// 큐에 쌓아두지 않고 1회 로그시에만 사용하는 간단한 것
    /// </summary>
    /// <param name="meesage"></param>
    /// <param name="log"></param>
    [Conditional("VALRITO_DEBUG")]
    public static void TimeLog(string meesage, GameLogObject log = null)
    {
        TimeLogPrivate(meesage, log);
    }

    private static void TimeLogPrivate(string meesage, GameLogObject log = null)
    {
    }

    static void CheckTypeInit(SendLogType type)
    {
        if (sendLog.ContainsKey(type) == false)
        {
            sendLog.Add(type, false);
            if (type == SendLogType.AttackEnd)
            {
                var filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, string.Format("SendLogType_{0}", type.ToString()));
                var enable = ES2.Exists(filePath) ? ES2.Load<bool>(filePath) : true;
                sendLog[type] = enable;
            }
        }

        if (processLogTapDic.ContainsKey(type) == false)
        {
            processLogTapDic.Add(type, new StringBuilder());
        }

        if (logQueueDic.ContainsKey(type) == false)
        {
            logQueueDic.Add(type, new Queue<string>());
        }
    }

    [Conditional("SEND_BUG_LOG")]
    public static void SetFunctionLogSend(SendLogType type, bool send)
    {
        CheckTypeInit(type);

        sendLog[type] = send;
        var filePath = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOOptionData, string.Format("SendLogType_{0}", type.ToString()));
        ES2.Save(send, filePath);
    }

    public static bool IsFunctionLogSend(SendLogType type)
    {
        CheckTypeInit(type);
        return sendLog[type];
    }

    [Conditional("SEND_BUG_LOG")]
    public static void FunctionStartLog(string msg, SendLogType type)
    {
        CheckTypeInit(type);

        if (sendLog[type] == false)
            return;

        ProcessLogFunctionStart(msg, logQueueDic[type], processLogTapDic[type], 100);
    }

    [Conditional("SEND_BUG_LOG")]
    public static void FunctionLog(string msg, SendLogType type)
    {
        CheckTypeInit(type);

        if (sendLog[type] == false)
            return;

        ProcessLog(msg, logQueueDic[type], processLogTapDic[type], 100);
    }

    [Conditional("SEND_BUG_LOG")]
    public static void FunctionEndLog(string msg, SendLogType type)
    {
        CheckTypeInit(type);

        if (sendLog[type] == false)
            return;

        ProcessLogFunctionEnd(msg, logQueueDic[type], processLogTapDic[type], 100);
    }

    [Conditional("SEND_BUG_LOG")]
    public static void SendFunctionErrorLog(string errorMsg, SendLogType type)
    {
        CheckTypeInit(type);

        if (sendLog[type] == false)
            return;

        errorMsg = AdditionalInfo(errorMsg);

        SendProcessLog(errorMsg, logQueueDic[type]);
        SetFunctionLogSend(type, false);
    }

    private static string AdditionalInfo(string errorMsg)
    {
        errorMsg = string.Format("{0}\n additional Info curDungeon : {1}", errorMsg, DungeonManager.instance.curDungeon != null ? DungeonManager.instance.curDungeon.dgId.ToString() : "none");


        if (GameStage._instance != null)
        {
            errorMsg = string.Format("{0}\n additional Info currentTurnNo : {1}", errorMsg, GameStage._instance.currentTurnNo.ToString());
            errorMsg = string.Format("{0}\n additional Info currentCamp : {1}, currentMemberIndex : {2}, Count : {3}", errorMsg, GameStage._instance.currentCamp != null ? GameStage._instance.currentCamp.campType.ToString() : "none",
                                                                                                                                GameStage._instance.currentCamp != null ? GameStage._instance.currentCamp.currentMemberIndex.ToString() : "none",
                                                                                                                                GameStage._instance.currentCamp != null ? GameStage._instance.currentCamp.Count.ToString() : "none");

            errorMsg = string.Format("{0}\n additional Info currentMember : {1}", errorMsg, GameStage._instance.currentMember != null && GameStage._instance.currentMember.Destroyed == false ? GameStage._instance.currentMember.creatureName : "none");
        }

        
        return errorMsg;
    }


    [Conditional("SEND_BUG_LOG")]
    public static void SendFunctionLogLog(string errorMsg, SendLogType type)
    {
        CheckTypeInit(type);
        if (sendLog[type] == false)
            return;

        SendProcessLog(errorMsg, logQueueDic[type]);
        SetFunctionLogSend(type, false);

    }
    #endregion
}
