// Stand-in for NGUI's BetterList<T>: a growable array with a public size, used for vertex buffers.
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
    /// <summary>
    /// Here buffer starts as an empty array, whereas NGUI's BetterList leaves it null until the
    /// first Add.
    /// </summary>
    public T[] buffer = new T[0];
    public int size = 0;

    public T this[int i]
    {
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    public void Add(T item)
    {
        if (size == buffer.Length)
        {
            T[] grown = new T[buffer.Length == 0 ? 32 : buffer.Length * 2];
            System.Array.Copy(buffer, grown, size);
            buffer = grown;
        }
        buffer[size++] = item;
    }

    public bool Remove(T item)
    {
        EqualityComparer<T> cmp = EqualityComparer<T>.Default;
        for (int i = 0; i < size; ++i)
        {
            if (cmp.Equals(buffer[i], item))
            {
                RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    public void RemoveAt(int index)
    {
        if (index < 0 || index >= size) return;
        --size;
        System.Array.Copy(buffer, index + 1, buffer, index, size - index);
        buffer[size] = default(T);
    }

    public void Clear()
    {
        size = 0;
    }

    public IEnumerator<T> GetEnumerator()
    {
        for (int i = 0; i < size; ++i) yield return buffer[i];
    }

    IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}
