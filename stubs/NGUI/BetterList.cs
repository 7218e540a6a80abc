// Stand-in for NGUI's BetterList<T> (a growable list exposing its size).
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
	/// <summary>
	/// The buffer starts with eight slots here; NGUI's starts null and first allocates 32 on Add.
	/// </summary>
	public T[] buffer = new T[8];
	public int size = 0;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	public void Add(T item)
	{
		if (size == buffer.Length) System.Array.Resize(ref buffer, buffer.Length * 2);
		buffer[size++] = item;
	}

	public bool Remove(T item)
	{
		EqualityComparer<T> comp = EqualityComparer<T>.Default;
		for (int i = 0; i < size; ++i)
		{
			if (comp.Equals(buffer[i], item))
			{
				--size;
				System.Array.Copy(buffer, i + 1, buffer, i, size - i);
				buffer[size] = default(T);
				return true;
			}
		}
		return false;
	}

	public void Clear() { size = 0; }

	public void Sort(System.Comparison<T> comparer)
	{
		System.Array.Sort(buffer, 0, size, Comparer<T>.Create(comparer));
	}

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < size; ++i) yield return buffer[i];
	}

	IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}
