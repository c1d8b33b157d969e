// Plain stand-in of the NPatch patch launcher's per-frame object: starts a patch run and drives it on the main thread (written from the game's patch windows).
using NPatch;
using UnityEngine;

/// <summary>
/// Made on the first patch as a hidden object that survives scene loads; each frame it runs the
/// current launcher, which calls the handler on the main thread.
/// </summary>
public class NPatchLauncherBehaviour : MonoBehaviour
{
	static NPatchLauncherBehaviour instance;

	public static NPatchLauncherBehaviour Instance
	{
		get { return instance; }
	}

	public Launcher LanucherCore { get; private set; }

	/// <summary>
	/// Starts checking the data in localPath against the patch at url; a run already going is
	/// replaced. The title patch passes false as the last argument; nothing in this stand-in
	/// depends on it.
	/// </summary>
	public static void PatchStart(string localPath, string url, LauncherHandler handler, bool option = false)
	{
		if (instance == null)
		{
			GameObject holder = new GameObject("NPatchLauncher");
			instance = holder.AddComponent<NPatchLauncherBehaviour>();
			DontDestroyOnLoad(holder);
		}

		instance.LanucherCore = new Launcher(localPath, url, handler);
	}

	void Update()
	{
		if (LanucherCore != null)
			LanucherCore.Update();
	}
}
