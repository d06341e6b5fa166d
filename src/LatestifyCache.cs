using System.Collections.Generic;

/// <summary>
/// A cache of at most capacity entries that keeps the most recently used ones: each Fetch or
/// Fill makes its entry the latest, and filling beyond capacity drops the one used longest ago.
/// </summary>
public class LatestifyCache<TKey, TValue>
{
    private int capacity;
    private Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>> nodes =
        new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TValue>>>();
    // The latest entry first.
    private LinkedList<KeyValuePair<TKey, TValue>> order = new LinkedList<KeyValuePair<TKey, TValue>>();

    public LatestifyCache(int capacity)
    {
        this.capacity = capacity;
    }

    /// <summary>
    /// The cached value of key, or the default (null) when it is not cached.
    /// </summary>
    public TValue Fetch(TKey key)
    {
        LinkedListNode<KeyValuePair<TKey, TValue>> node;
        if (!nodes.TryGetValue(key, out node))
        {
            return default(TValue);
        }
        order.Remove(node);
        order.AddFirst(node);
        return node.Value.Value;
    }

    public void Fill(TKey key, TValue value)
    {
        LinkedListNode<KeyValuePair<TKey, TValue>> node;
        if (nodes.TryGetValue(key, out node))
        {
            order.Remove(node);
        }
        node = order.AddFirst(new KeyValuePair<TKey, TValue>(key, value));
        nodes[key] = node;

        while (order.Count > capacity && order.Count > 0)
        {
            LinkedListNode<KeyValuePair<TKey, TValue>> oldest = order.Last;
            order.RemoveLast();
            nodes.Remove(oldest.Value.Key);
        }
    }

    public void Clear()
    {
        nodes.Clear();
        order.Clear();
    }
}
