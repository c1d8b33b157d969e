// Stand-in for Easy Save 2's ES2Reader: reads a saved file's untagged values in order and checks
// its tags (written from the game's calls).
using System;

public class ES2Reader : IDisposable
{
	readonly ES2File file;
	int next;

	ES2Reader(ES2File file)
	{
		this.file = file;
	}

	public static ES2Reader Create(string identifier)
	{
		ES2Path path = new ES2Path(identifier);
		if (!System.IO.File.Exists(path.file))
		{
			throw new System.IO.FileNotFoundException("ES2 file not found", path.file);
		}
		return new ES2Reader(ES2File.Read(path.file));
	}

	/// <summary>
	/// Returns the next untagged value, in the order ES2Writer.Write wrote them.
	/// </summary>
	public T Read<T>()
	{
		while (next < file.entries.Count && file.entries[next].tag != null)
		{
			++next;
		}
		if (next >= file.entries.Count)
		{
			throw new System.IO.EndOfStreamException("No more values in the ES2 file.");
		}
		return ES2File.Convert<T>(file.entries[next++].value);
	}

	public bool TagExists(string tag)
	{
		return file.IndexOf(tag) >= 0;
	}

	public void Dispose()
	{
	}
}
