/// <summary>
/// A whole-numbered grid position (the map edge's block index), usable as a dictionary key.
/// </summary>
public struct IntVector2
{
    public int x;
    public int y;

    public IntVector2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public override bool Equals(object obj)
    {
        if (!(obj is IntVector2))
        {
            return false;
        }
        IntVector2 other = (IntVector2)obj;
        return x == other.x && y == other.y;
    }

    /// <summary>
    /// Since * binds tighter than ^, this is (x * 397) ^ y, and equal positions always hash alike,
    /// as dictionary keys need; for (1, 2), 397 ^ 2 gives 399.
    /// </summary>
    public override int GetHashCode()
    {
        return x * 397 ^ y;
    }

    /// <summary>
    /// Matches Equals field for field, so == and dictionary lookups agree.
    /// </summary>
    public static bool operator ==(IntVector2 a, IntVector2 b)
    {
        return a.x == b.x && a.y == b.y;
    }

    public static bool operator !=(IntVector2 a, IntVector2 b)
    {
        return !(a == b);
    }

    /// <summary>
    /// For (3, -1) this gives "(3, -1)".
    /// </summary>
    public override string ToString()
    {
        return "(" + x + ", " + y + ")";
    }
}
