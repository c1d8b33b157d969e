// The start: does Unity's part for the game's scripts. It builds the scenes as their scene files
// would (host/Scenes), runs frames, takes the user's input as typed lines and shows the screen as text.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	// The stand-in of the game's server and chat server; its port is the GAME_SERVER_PORT setting
	// (0 or unset: a free port).
	public static GameServer.Server Server;

	public static int Main(string[] args)
	{
		Start();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (!Run(line.Trim(), Console.Out))
				break;
		}
		return 0;
	}

	// Sets the engine up as the player does on a device, and loads the first scene.
	public static void Start()
	{
		string home = Path.Combine(Path.GetTempPath(), "game-host");
		Engine.PersistentDataPath = Path.Combine(home, "persistent");
		Engine.TemporaryCachePath = Path.Combine(home, "cache");
		Engine.PlayerPrefsPath = Path.Combine(home, "persistent", "playerprefs.json");
		Directory.CreateDirectory(Engine.PersistentDataPath);
		Directory.CreateDirectory(Engine.TemporaryCachePath);
		KeepShippedData();

		if (Server == null)
		{
			int port;
			int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out port);
			Server = new GameServer.Server();
			Server.Start(port);
		}
		// Every server address the game names points at the stand-in on this machine.
		foreach (string url in new string[] { NetworkDefine.urlLiveGameServer, NetworkDefine.urlQAGameServer, NetworkDefine.urlDevGameServer,
			NetworkDefine.urlDevGameServer2, NetworkDefine.urlDevGameServer3, NetworkDefine.urlDevGameServer4, NetworkDefine.urlPatchChinaLive })
			Engine.HostAddresses[new Uri(url).Host] = Server.Url;
		NetworkDefine.urlGameServer = Server.Url;
		NetworkDefine.urlShopServer = Server.Url;
		NetworkDefine.urlExceptionServer = Server.Url;
		NetworkDefine.urlChatServer = Server.ChatUrl;

		string scenes = Path.Combine(AppContext.BaseDirectory, "Scenes");
		foreach (string file in Directory.GetFiles(scenes, "*.json"))
		{
			string path = file;
			Engine.RegisterScene(Path.GetFileNameWithoutExtension(file), () => SceneFile.Load(path));
		}
		Application.LoadLevel("MelrevanLogoScene");
		Engine.Frame();
	}

	// The data path holds the data the patch keeps, already current: the shipped bundles (src/Resources/**/*.unity3d).
	public static void KeepShippedData()
	{
		foreach (string file in Directory.GetFiles(Engine.ResourcesPath, "*.unity3d", SearchOption.AllDirectories))
		{
			string to = Path.Combine(Global.defaultDataPath, "Resources", Path.GetRelativePath(Engine.ResourcesPath, file));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(file, to, true);
		}
	}

	// One typed line; false on quit. A PATH with spaces is written in quotes.
	public static bool Run(string line, TextWriter output)
	{
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
		string path = rest;
		string text = "";
		int end = rest.StartsWith("\"") ? rest.IndexOf('"', 1) : rest.IndexOf(' ');
		if (end > 0)
		{
			path = rest.Substring(rest.StartsWith("\"") ? 1 : 0, rest.StartsWith("\"") ? end - 1 : end);
			text = rest.Substring(end + 1).Trim();
		}
		switch (command)
		{
		case "":
			break;
		case "quit":
			return false;
		case "show":
			ScreenText.Show(output);
			break;
		case "frames":
			int n;
			Engine.Frames(int.TryParse(rest, out n) ? n : 1);
			break;
		case "click":
			if (!ScreenText.Click(ScreenText.Find(path)))
				output.WriteLine("nothing to click at " + path);
			Engine.Frame();
			break;
		case "type":
			if (!ScreenText.Type(ScreenText.Find(path), text))
				output.WriteLine("no input at " + path);
			Engine.Frame();
			break;
		default:
			output.WriteLine("commands: show, click PATH, type PATH TEXT, frames N, quit");
			break;
		}
		return true;
	}
}
