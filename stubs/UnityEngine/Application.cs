// Stand-in for UnityEngine's Application: level loading through the scenes the host registers, the data folders, and the log callback (written from the game's calls).
using System;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static LogCallback logCallback;

        public static bool isPlaying
        {
            get { return true; }
        }

        // The Android player the game was built for.
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return Engine.SystemLanguage; }
        }

        // Both folders exist whenever the player runs, as on a device.
        public static string persistentDataPath
        {
            get { return System.IO.Directory.CreateDirectory(Engine.PersistentDataPath).FullName; }
        }

        public static string temporaryCachePath
        {
            get { return System.IO.Directory.CreateDirectory(Engine.TemporaryCachePath).FullName; }
        }

        // Loads the level at the end of this frame, after destroying every object not kept with DontDestroyOnLoad.
        public static void LoadLevel(string name)
        {
            Engine.QueueLevel(name, false, null);
        }

        // Adds the level's objects at the end of this frame.
        public static void LoadLevelAdditive(string name)
        {
            Engine.QueueLevel(name, true, null);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.QueueLevel(levelName, true, operation);
            return operation;
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            logCallback = handler;
        }

        internal static void ReportLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logCallback;
            if (handler != null)
                handler(condition, stackTrace, type);
        }

        // Only recorded (Engine.OpenedUrls): there is no browser.
        public static void OpenURL(string url)
        {
            Engine.OpenedUrls.Add(url);
        }

        // Recorded in Engine.QuitRequested; the host ends the run.
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }

        internal static void ResetState()
        {
            logCallback = null;
        }
    }
}
