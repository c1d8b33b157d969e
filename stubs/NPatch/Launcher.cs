// Plain stand-in of the NPatch patch launcher's core: the shipped data already counts as current, so a check ends "up to date" (written from the game's patch windows and handlers).
namespace NPatch
{
	/// <summary>
	/// One patch run for a download folder and a patch address. The check finds the local data at
	/// the final version, so nothing is downloaded: on the next frame the handler gets the status
	/// once and then OnFinish with OK, through the same calls a finished download ends with.
	/// </summary>
	public class Launcher
	{
		public static class Task
		{
			/// <summary>
			/// A handler's answer to OnCheckStart: go on (OK, SUCCESS), ask again next frame (WAIT,
			/// PENDING) or stop (CANCELED).
			/// </summary>
			public enum TaskResult
			{
				OK,
				SUCCESS,
				WAIT,
				PENDING,
				CANCELED,
			}
		}

		static Launcher instance;

		readonly LauncherHandler handler;
		bool finished;

		public Status _status = new Status();

		/// <summary>
		/// The last run's launcher.
		/// </summary>
		public static Launcher Instance
		{
			get { return instance; }
		}

		public long LocalResourceVersion { get; private set; }

		public long ResourceFinalVersion { get; private set; }

		/// <summary>
		/// The callers end the patch address with the data version they want; the local data counts
		/// as that version (0 when the last part is not a number).
		/// </summary>
		internal Launcher(string url, LauncherHandler handler)
		{
			this.handler = handler;

			string address = url.TrimEnd('/');
			long version;
			long.TryParse(address.Substring(address.LastIndexOf('/') + 1), out version);
			LocalResourceVersion = version;
			ResourceFinalVersion = version;

			instance = this;
		}

		/// <summary>
		/// Called each frame on the main thread.
		/// </summary>
		internal void Update()
		{
			if (finished)
				return;

			finished = true;
			handler.OnProcessAtMainThread(_status);
			handler.OnFinish(ERRORLEVEL.OK, string.Empty);
		}
	}
}
