/// <summary>
/// core log ⼭ ߴٰ debug ϴ°   
/// ʿ    GameLogObject ɹ  GameLogObject ϸ   ó 翭 Ͻ ˴ϴ
/// event  ߻Ų in point ¿  
/// </summary>
public class GameLogObject
{
    /// <summary>
    /// Holds the log text until ToString reads it or Reset replaces it.
    /// </summary>
    System.Text.StringBuilder log;

    public GameLogObject()
    {
        log = new System.Text.StringBuilder();
    }

    public void Log(string format, params object[] args)
    {
        log.AppendLine(string.Format(format, args));
    }
    /// <summary>
    /// The static overloads accept a null log object and skip logging, so callers need not check it
    /// themselves.
    /// </summary>
    public static void Log(GameLogObject logObj, string format, params object[] args)
    {
        if (logObj != null)
        {
            logObj.log.AppendLine(string.Format(format, args));
        }
    }

    /// <summary>
    /// Appends without a line break, so several calls can build one line before a Log call ends it.
    /// </summary>
    public void LogAppend(string format, params object[] args)
    {
        log.Append(string.Format(format, args));
    }
    public static void LogAppend(GameLogObject logObj, string format, params object[] args)
    {
        if (logObj != null)
        {
            logObj.log.Append(string.Format(format, args));
        }
    }

    public override string ToString()
    {
        return log.ToString();
    }

    /// <summary>
    /// Starts a fresh, empty builder; any text not already read through ToString is dropped.
    /// </summary>
    public void Reset()
    {
        log = new System.Text.StringBuilder();
    }
}
