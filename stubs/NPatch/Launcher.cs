// Plain stand-in of the NPatch patch launcher's core: it compares the data version it is asked for with the local one and, when the local data is not current, goes the download path (written from the game's patch windows and handlers).
using System.IO;

namespace NPatch
{
	/// <summary>
	/// One patch run for a download folder and a patch address. The final version is the one the
	/// address ends with; the local version is the one the folder's version file records, or, for a
	/// folder of shipped data without one, the final version (the shipped data is current). Current
	/// data ends at once: the handler gets the status, then OnFinish with OK. Otherwise the handler
	/// is asked OnCheckStart each frame until it goes on (the pack is downloaded and installed, its
	/// version recorded) or cancels; then OnFinish with OK. This stand-in's patch server holds no
	/// files, so a pack brings nothing but its version.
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

		/// <summary>
		/// The file in the download folder that records the local data's version, in the sectioned
		/// form the game reads it back ([Local] PatchedVersion, ResourceManager.GetVersionInfoFromFile).
		/// </summary>
		const string VersionFile = "PatchedVersion.0.txt";

		static Launcher instance;

		readonly LauncherHandler handler;
		readonly string localPath;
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
		/// The callers end the patch address with the data version they want (0 when the last part
		/// is not a number).
		/// </summary>
		internal Launcher(string localPath, string url, LauncherHandler handler)
		{
			this.handler = handler;
			this.localPath = localPath;

			string address = url.TrimEnd('/');
			long version;
			long.TryParse(address.Substring(address.LastIndexOf('/') + 1), out version);
			ResourceFinalVersion = version;

			long local = 0;
			string file = Path.Combine(localPath, VersionFile);
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					string[] pair = line.Split('=');
					if (pair.Length == 2 && pair[0].Trim() == "PatchedVersion")
						long.TryParse(pair[1].Trim(), out local);
				}
			}
			else if (Directory.Exists(localPath))
				local = version;
			LocalResourceVersion = local;

			instance = this;
		}

		/// <summary>
		/// Called each frame on the main thread.
		/// </summary>
		internal void Update()
		{
			if (finished)
				return;

			if (LocalResourceVersion != ResourceFinalVersion)
			{
				Task.TaskResult answer = handler.OnCheckStart();
				if (answer == Task.TaskResult.WAIT || answer == Task.TaskResult.PENDING)
					return;
				if (answer != Task.TaskResult.CANCELED)
				{
					string pack = ResourceFinalVersion + ".pack";
					handler.OnStartDownloadPack(pack, 0);
					handler.OnProcessAtMainThread(_status);
					handler.OnStartInstallPack(pack, 0);
					Directory.CreateDirectory(localPath);
					File.WriteAllText(Path.Combine(localPath, VersionFile), "[Local]\nPatchedVersion=" + ResourceFinalVersion + "\n");
					LocalResourceVersion = ResourceFinalVersion;
				}
			}

			finished = true;
			handler.OnProcessAtMainThread(_status);
			handler.OnFinish(ERRORLEVEL.OK, string.Empty);
		}
	}
}
