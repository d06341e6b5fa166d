/// <summary>
/// A tile position on the world map. Unlike proto_structs.Coord it is signed, so (-1, -1) can
/// stand for "no tile", and it is a value usable as a Dictionary key.
/// </summary>
public struct Coord : System.IEquatable<Coord>
{
    public int x;
    public int y;

    public Coord(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public Coord(proto_structs.Coord c)
    {
        x = (int)c.x;
        y = (int)c.y;
    }

    public bool Equals(Coord other)
    {
        return x == other.x && y == other.y;
    }

    public override bool Equals(object obj)
    {
        return obj is Coord && Equals((Coord)obj);
    }

    public override int GetHashCode()
    {
        return x * 10000 + y;
    }

    public static bool operator ==(Coord a, Coord b)
    {
        return a.Equals(b);
    }

    public static bool operator !=(Coord a, Coord b)
    {
        return !a.Equals(b);
    }

    public static Coord operator +(Coord a, Coord b)
    {
        return new Coord(a.x + b.x, a.y + b.y);
    }

    public override string ToString()
    {
        return string.Format("X:{0} Y:{1}", x, y);
    }
}
