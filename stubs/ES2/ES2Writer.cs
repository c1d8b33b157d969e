// Stand-in for Easy Save 2's ES2Writer: collects untagged values in order and tagged values, and
// writes them to the file on Save (written from the game's calls).
using System;

public class ES2Writer : IDisposable
{
	readonly string path;
	readonly ES2File file = new ES2File();

	ES2Writer(string path)
	{
		this.path = path;
	}

	public static ES2Writer Create(string identifier)
	{
		return new ES2Writer(new ES2Path(identifier).file);
	}

	public void Write<T>(T value)
	{
		file.Set(null, value);
	}

	public void Write<T>(T value, string tag)
	{
		file.Set(tag, value);
	}

	public void Save()
	{
		Save(true);
	}

	/// <summary>
	/// With checkForOverwrite, the tags already in the file that this writer did not write are
	/// kept; otherwise the file holds exactly what was written here.
	/// </summary>
	public void Save(bool checkForOverwrite)
	{
		ES2File result = file;
		if (checkForOverwrite)
		{
			result = ES2File.Read(path);
			result.entries.RemoveAll(e => e.tag == null);
			foreach (ES2File.Entry entry in file.entries)
			{
				result.Set(entry.tag, entry.value);
			}
		}
		result.Write(path);
	}

	public void Dispose()
	{
	}
}
