// Stand-in for NGUI's BetterList<T>: a growable array whose buffer and size are open fields
// (written from the game's calls).
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
	public T[] buffer;
	public int size;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length)
		{
			T[] grown = new T[buffer == null ? 32 : buffer.Length * 2];
			if (buffer != null && size > 0)
			{
				System.Array.Copy(buffer, grown, size);
			}
			buffer = grown;
		}
		buffer[size++] = item;
	}

	/// <summary>Removes the first equal item; false when there is none.</summary>
	public bool Remove(T item)
	{
		if (buffer == null)
		{
			return false;
		}
		EqualityComparer<T> comp = EqualityComparer<T>.Default;
		for (int i = 0; i < size; ++i)
		{
			if (comp.Equals(buffer[i], item))
			{
				RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	public void RemoveAt(int index)
	{
		if (buffer == null || index < 0 || index >= size)
		{
			return;
		}
		--size;
		System.Array.Copy(buffer, index + 1, buffer, index, size - index);
		buffer[size] = default(T);
	}

	/// <summary>Empties the list and keeps its buffer.</summary>
	public void Clear()
	{
		size = 0;
	}

	/// <summary>Empties the list and lets go of its buffer.</summary>
	public void Release()
	{
		size = 0;
		buffer = null;
	}

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < size; ++i)
		{
			yield return buffer[i];
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
