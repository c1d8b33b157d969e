// Stand-in for UnityEngine's LogType: the kind of a log message, numbered as the game's log reporter indexes them (written from the game's calls).
namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }
}
