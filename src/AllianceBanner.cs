/*
 * Draws a banner from three layered sprites (shape, pattern and symbol), each with a sprite index
 * and a color index into the shared palette. The six indexes round-trip through a dash-separated
 * string: SetFlagStr parses it and redraws every layer, GetFlagStr joins the fields back in the
 * same order, and GetRandomizedFlagStr builds a random string without applying it. The per-layer
 * properties redraw only what they affect and return early when the value is unchanged.
 */
using UnityEngine;

public class AllianceBanner : MonoBehaviour {

	public UISprite sprShape;
	public UISprite sprPattern;
	public UISprite sprSymbol;
		
	private int shapeIdx;
	private int shapeColorIdx;
	private int patternIdx;
	private int patternColorIdx;
	private int symbolIdx;
	private int symbolColorIdx;

    /// <summary>
    /// These counts are used here only as exclusive upper bounds when building random flag strings.
    /// </summary>
    public int shapeCount = 5;
    public int patternCount = 9;
    public int symbolCount = 22;

    /// <summary>
    /// Every color index selects an entry here, so a color index outside 0 to 11 throws
    /// IndexOutOfRangeException when it is applied.
    /// </summary>
    public static Color[] colors = new[] {
        new Color(255f/255f, 252f/255f, 219f/255f, 1f),
        new Color(255f/255f, 204f/255f, 0f, 1f),
        new Color(255f/255f, 102f/255f, 0f, 1f),
        new Color(106f/255f, 57f/255f, 6f/255f, 1f),
        new Color(139f/255f, 6f/255f, 0f, 1f),
        new Color(209f/255f, 0f, 213f/255f, 1f),
        new Color(98f/255f, 0, 227f/255f, 1f),
        new Color(42f/255f, 50f/255f, 123f/255f, 1f),
        new Color(10f/255f, 128f/255f, 140f/255f, 1f),
        new Color(10f/255f, 140f/255f, 90f/255f, 1),
        new Color(0f, 1f, 18f/255f, 1f),
        new Color(26f/255f, 28f/255f, 35f/255f, 1),
    };

	public static string GetShapeSprName(int shapeIdx) {
		return "shape_" + (shapeIdx+1);
	}

	/// <summary>
	/// Pattern sprites exist per shape, and both indexes become 1-based, so shape 2 with pattern 0
	/// gives "pattern_1_3".
	/// </summary>
	public static string GetPatternSprName(int shapeIdx, int patternIdx) {
		return "pattern_" + (patternIdx+1) + "_" + (shapeIdx+1);
	}

	public static string GetSymbolSprName(int symbolIdx) {
		return "symbol_" + (symbolIdx+1);
	}

	public int ShapeIdx
	{
		get {
			return this.shapeIdx;
		}
		set {
			if (this.shapeIdx == value) return;
			this.shapeIdx = value;
			sprShape.spriteName = GetShapeSprName(this.shapeIdx);
			// The pattern sprite name depends on the shape, so changing the shape must rename the
			// pattern sprite too.
			sprPattern.spriteName = GetPatternSprName(this.shapeIdx, this.patternIdx);
		}
	}

	public int ShapeColorIdx
	{
		get {
			return this.shapeColorIdx;
		}
		set {
			if (value == this.shapeColorIdx) return;
			this.shapeColorIdx = value;
			sprShape.color = colors[this.shapeColorIdx];
		}
	}

	public int PatternIdx
	{
		get {
			return this.patternIdx;
		}
		set {
			if (this.patternIdx == value) return;
			this.patternIdx = value;
			sprPattern.spriteName = GetPatternSprName(this.shapeIdx, this.patternIdx);
		}
	}

	public int PatternColorIdx
	{
		get {
			return this.patternColorIdx;
		}
		set {
			if (this.patternColorIdx == value) return;
			this.patternColorIdx = value;
			sprPattern.color = colors[patternColorIdx];
		}
	}

	public int SymbolIdx
	{
		get {
			return this.symbolIdx;
		}
		set {
			if (this.symbolIdx == value) return;
			this.symbolIdx = value;
			sprSymbol.spriteName = GetSymbolSprName(this.symbolIdx);
		}
	}

	public int SymbolColorIdx
	{
		get {
			return this.symbolColorIdx;
		}
		set {
			if (this.symbolColorIdx == value) return;
			this.symbolColorIdx = value;
			sprSymbol.color = colors[symbolColorIdx];
		}
	}

	/// <summary>
	/// The expected format is six integers in a fixed order, as in "0-1-2-3-4-5". A null string or
	/// a wrong part count hides the banner instead of throwing, but a non-numeric part makes
	/// int.Parse throw after the banner has been activated.
	/// </summary>
	public void SetFlagStr(string flagStr) {
        if (flagStr == null)
        {
            this.gameObject.SetActive(false);
            return;
        }

        string[] elements = flagStr.Split('-');

        if (elements.Length != 6) 
        {
            this.gameObject.SetActive(false);
            return;
        }

        this.gameObject.SetActive(true);

	    Utils.Assert(elements.Length == 6, string.Empty);
	    // Fields are written directly instead of through the properties, because the
	    // unchanged-value checks would otherwise skip redrawing; Flush then applies all six.
	    this.shapeIdx = int.Parse(elements[0]);
		this.shapeColorIdx = int.Parse(elements[1]);
		this.patternIdx = int.Parse(elements[2]);
		this.patternColorIdx = int.Parse(elements[3]);
		this.symbolIdx = int.Parse(elements[4]);
		this.symbolColorIdx = int.Parse(elements[5]);
		this.Flush();
	}

	/// <summary>
	/// Flush builds the same names as the static helpers and reapplies every layer in full.
	/// </summary>
	private void Flush() {
		sprShape.spriteName 	= "shape_"   + (this.shapeIdx+1);
		sprPattern.spriteName	= "pattern_" + (this.patternIdx+1) + "_" + (this.shapeIdx+1);
		sprSymbol.spriteName 	= "symbol_"  + (this.symbolIdx+1);
		sprShape.color 			= colors[this.shapeColorIdx];
		sprPattern.color 		= colors[this.patternColorIdx];
		sprSymbol.color 		= colors[this.symbolColorIdx];
	}

	public string GetFlagStr() {
	    var elements = new string[] {
            this.shapeIdx.ToString(), 
            this.shapeColorIdx.ToString(), 
            this.patternIdx.ToString(), 
            this.patternColorIdx.ToString(), 
            this.symbolIdx.ToString(), 
            this.symbolColorIdx.ToString()
        };

        return string.Join("-", elements);
	}

	/// <summary>
	/// Random.Range with int arguments excludes the maximum, so each part falls between 0 and count
	/// minus 1.
	/// </summary>
	public string GetRandomizedFlagStr() {
        var elements = new string[]{
            Random.Range(0, shapeCount).ToString(),
            Random.Range(0, colors.Length).ToString(), 
            Random.Range(0, patternCount).ToString(),
            Random.Range(0, colors.Length).ToString(),
            Random.Range(0, symbolCount).ToString(),
			Random.Range(0, colors.Length).ToString()
		};

		return string.Join("-", elements);
	}

    public static Color GetFlagSymbolColor(string flagStr)
    {
        if (flagStr == null)
        {
            return colors[0];
        }
        var elements = flagStr.Split('-');

        if (elements.Length != 6)
        {
            return colors[0];
        }

        // The sixth part is the symbol color. A null string or a malformed one falls back to the
        // first palette entry.
        return colors[int.Parse(elements[5])];
    }
}
