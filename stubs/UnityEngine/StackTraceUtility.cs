// Stand-in for UnityEngine's StackTraceUtility: the current call stack as text (written from the game's calls).
using System;

namespace UnityEngine
{
    public static class StackTraceUtility
    {
        public static string ExtractStackTrace()
        {
            return Environment.StackTrace;
        }
    }
}
