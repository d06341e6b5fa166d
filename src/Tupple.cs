/// <summary>
/// Three values carried together (the two-value Tupple is in MailProxy.cs).
/// </summary>
public class Tupple<T, T2, T3>
{
    public T Item1;
    public T2 Item2;
    public T3 Item3;

    public Tupple()
    {
    }

    public Tupple(T item1, T2 item2, T3 item3)
    {
        Item1 = item1;
        Item2 = item2;
        Item3 = item3;
    }
}

/// <summary>
/// Four values carried together.
/// </summary>
public class Tupple<T, T2, T3, T4>
{
    public T Item1;
    public T2 Item2;
    public T3 Item3;
    public T4 Item4;

    public Tupple()
    {
    }

    public Tupple(T item1, T2 item2, T3 item3, T4 item4)
    {
        Item1 = item1;
        Item2 = item2;
        Item3 = item3;
        Item4 = item4;
    }
}
