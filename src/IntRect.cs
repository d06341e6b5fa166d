/// <summary>
/// A whole-numbered rectangle of grid cells: from (x, y), w cells wide and h cells high, the
/// far edges excluded.
/// </summary>
public struct IntRect
{
    public int x;
    public int y;
    public int w;
    public int h;

    public bool Contains(IntVector2 p)
    {
        return p.x >= x && p.x < x + w && p.y >= y && p.y < y + h;
    }

    public override bool Equals(object obj)
    {
        if (!(obj is IntRect))
        {
            return false;
        }
        return this == (IntRect)obj;
    }

    public override int GetHashCode()
    {
        return ((x * 397 ^ y) * 397 ^ w) * 397 ^ h;
    }

    public static bool operator ==(IntRect a, IntRect b)
    {
        return a.x == b.x && a.y == b.y && a.w == b.w && a.h == b.h;
    }

    public static bool operator !=(IntRect a, IntRect b)
    {
        return !(a == b);
    }
}
