// Stand-in for Easy Save 2's ES2 class: saves, loads, checks and deletes values in files under
// Application.persistentDataPath (written from the game's calls).
using System;

/// <summary>
/// An identifier is a file path, absolute or relative to Application.persistentDataPath, with an
/// optional "?tag=name" that selects one value inside the file. Saving without a tag replaces the
/// whole file; saving with a tag replaces that tag and keeps the others.
/// </summary>
public static class ES2
{
	public static void Save<T>(T data, string identifier)
	{
		ES2Path path = new ES2Path(identifier);
		ES2File file = path.tag == null ? new ES2File() : ES2File.Read(path.file);
		file.Set(path.tag, data);
		file.Write(path.file);
	}

	public static T Load<T>(string identifier)
	{
		ES2Path path = new ES2Path(identifier);
		ES2File file = ES2File.Read(path.file);
		int index = file.IndexOf(path.tag);
		if (index < 0)
		{
			throw new InvalidOperationException(string.Format("No value is saved under \"{0}\".", identifier));
		}
		return ES2File.Convert<T>(file.entries[index].value);
	}

	public static bool Exists(string identifier)
	{
		ES2Path path = new ES2Path(identifier);
		if (path.tag == null)
		{
			return System.IO.File.Exists(path.file);
		}
		return ES2File.Read(path.file).IndexOf(path.tag) >= 0;
	}

	public static void Delete(string identifier)
	{
		ES2Path path = new ES2Path(identifier);
		if (path.tag == null)
		{
			if (System.IO.File.Exists(path.file))
			{
				System.IO.File.Delete(path.file);
			}
			return;
		}
		ES2File file = ES2File.Read(path.file);
		int index = file.IndexOf(path.tag);
		if (index >= 0)
		{
			file.entries.RemoveAt(index);
			file.Write(path.file);
		}
	}
}
