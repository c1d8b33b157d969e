// Plain stand-in of the NPatch patch launcher's callback base (written from the game's patch handlers).
namespace NPatch
{
	/// <summary>
	/// The launcher calls these on the main thread: OnCheckStart before a download (it waits while
	/// the answer is WAIT or PENDING), OnProcessAtMainThread every frame with the status, the pack
	/// starts, and OnFinish once at the end.
	/// </summary>
	public abstract class LauncherHandler
	{
		public abstract Launcher.Task.TaskResult OnCheckStart();

		public abstract void OnProcessAtMainThread(Status patchStatus);

		public abstract void OnStartDownloadPack(string fileName, int order);

		public abstract void OnStartInstallPack(string fileName, int order);

		public abstract void OnFinish(ERRORLEVEL patchErrorLevel, string patchErrorString);
	}
}
