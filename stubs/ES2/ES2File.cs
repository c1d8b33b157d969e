// Stand-in for Easy Save 2's file storage: the identifier syntax ("path?tag=name") and the file of
// tagged and untagged values that ES2, ES2Reader and ES2Writer share (written from the game's calls).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Splits an identifier into the full file path and the tag (null when none is given).
/// </summary>
internal struct ES2Path
{
	const string TagMark = "?tag=";

	public readonly string file;
	public readonly string tag;

	public ES2Path(string identifier)
	{
		int mark = identifier.IndexOf(TagMark, StringComparison.Ordinal);
		string name = mark < 0 ? identifier : identifier.Substring(0, mark);
		tag = mark < 0 ? null : identifier.Substring(mark + TagMark.Length);
		file = Path.IsPathRooted(name) ? name : Path.Combine(Application.persistentDataPath, name);
	}
}

/// <summary>
/// The values of one file in order. Tagged values are found by tag; untagged values (tag null)
/// are read in the order they were written.
/// </summary>
internal class ES2File
{
	public struct Entry
	{
		public string tag;
		public object value;
	}

	public readonly List<Entry> entries = new List<Entry>();

	public int IndexOf(string tag)
	{
		for (int i = 0; i < entries.Count; ++i)
		{
			if (entries[i].tag == tag)
			{
				return i;
			}
		}
		return -1;
	}

	public void Set(string tag, object value)
	{
		Entry entry = new Entry { tag = tag, value = value };
		int index = tag == null ? -1 : IndexOf(tag);
		if (index < 0)
		{
			entries.Add(entry);
		}
		else
		{
			entries[index] = entry;
		}
	}

	/// <summary>
	/// A missing file reads as empty.
	/// </summary>
	public static ES2File Read(string path)
	{
		ES2File file = new ES2File();
		if (!File.Exists(path))
		{
			return file;
		}
		using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
		{
			int count = reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				string tag = reader.ReadBoolean() ? reader.ReadString() : null;
				file.entries.Add(new Entry { tag = tag, value = ReadValue(reader) });
			}
		}
		return file;
	}

	public void Write(string path)
	{
		string folder = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(folder))
		{
			Directory.CreateDirectory(folder);
		}
		using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
		{
			writer.Write(entries.Count);
			foreach (Entry entry in entries)
			{
				writer.Write(entry.tag != null);
				if (entry.tag != null)
				{
					writer.Write(entry.tag);
				}
				WriteValue(writer, entry.value);
			}
		}
	}

	public static T Convert<T>(object value)
	{
		if (value is T)
		{
			return (T)value;
		}
		return (T)System.Convert.ChangeType(value, typeof(T));
	}

	// Each value is stored as its TypeCode and then the value itself; an int[] (the one array the
	// callers save) as Object, its length and its items.
	static void WriteValue(BinaryWriter writer, object value)
	{
		TypeCode code = value == null ? TypeCode.Empty : Type.GetTypeCode(value.GetType());
		writer.Write((byte)code);
		switch (code)
		{
			case TypeCode.Empty: break;
			case TypeCode.String: writer.Write((string)value); break;
			case TypeCode.Int32: writer.Write((int)value); break;
			case TypeCode.UInt32: writer.Write((uint)value); break;
			case TypeCode.Int64: writer.Write((long)value); break;
			case TypeCode.Single: writer.Write((float)value); break;
			case TypeCode.Boolean: writer.Write((bool)value); break;
			case TypeCode.Byte: writer.Write((byte)value); break;
			case TypeCode.Object:
				writer.Write(((int[])value).Length);
				foreach (int item in (int[])value)
				{
					writer.Write(item);
				}
				break;
			default:
				throw new NotSupportedException("ES2 cannot save a value of type " + value.GetType());
		}
	}

	static object ReadValue(BinaryReader reader)
	{
		switch ((TypeCode)reader.ReadByte())
		{
			case TypeCode.String: return reader.ReadString();
			case TypeCode.Int32: return reader.ReadInt32();
			case TypeCode.UInt32: return reader.ReadUInt32();
			case TypeCode.Int64: return reader.ReadInt64();
			case TypeCode.Single: return reader.ReadSingle();
			case TypeCode.Boolean: return reader.ReadBoolean();
			case TypeCode.Byte: return reader.ReadByte();
			case TypeCode.Object:
				int[] items = new int[reader.ReadInt32()];
				for (int i = 0; i < items.Length; ++i)
				{
					items[i] = reader.ReadInt32();
				}
				return items;
			default: return null;
		}
	}
}
