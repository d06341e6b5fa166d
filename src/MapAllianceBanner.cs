/*
 * Draws an alliance banner from three stacked sprite layers (shape, pattern, symbol), each with
 * its own sprite index and color index. SetFlagStr parses a six-part dash-separated string and
 * repaints every layer through Flush, while the index properties repaint only the layers a single
 * change affects. Sprite names are built from 1-based indices and resolved to list positions
 * through static caches that all banners share. The pattern sprite depends on both shape and
 * pattern, so any shape change must also refresh the pattern layer.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapAllianceBanner : MonoBehaviour {

    /// <summary>
    /// Fields start at 0 and the setters return early on an equal value, so assigning 0 before
    /// SetFlagStr leaves the renderers unchanged.
    /// </summary>
    private int shapeIdx = 0;
    private int shapeColorIdx = 0;
    private int patternIdx = 0;
    private int patternColorIdx = 0;
    private int symbolIdx = 0;
    private int symbolColorIdx = 0;

    public int shapeCount = 5;
    public int patternCount = 9;
    public int symbolCount = 22;

    public Color[] colors;

    public SpriteRenderer sprShape;
    public SpriteRenderer sprPattern;
    public SpriteRenderer sprSymbol;

    public Sprite2DList sprShapeList;
    public Sprite2DList sprPatternList;
    public Sprite2DList sprSymbolList;

    /// <summary>
    /// map sprite name to index
    /// </summary>
    private static  Dictionary<int, int> mShapeIndexDic = new Dictionary<int, int>();
    private static Dictionary<int, int> mPatternIndexDic = new Dictionary<int, int>();
    private static Dictionary<int, int> mSymbolIndexDic = new Dictionary<int, int>();

    public Sprite GetShapeSprName(int shapeIdx) {
        int res = -1;
        if (!mShapeIndexDic.TryGetValue(shapeIdx, out res)) {
            // Names are 1-based: shapeIdx 2 looks up "shape_3".
            string spriteName = "shape_" + (shapeIdx + 1);
            res = sprShapeList.GetIndex(spriteName);
            // Whatever GetIndex returns is cached, including a failed result, so the name is never
            // looked up again for this index.
            mShapeIndexDic[shapeIdx] = res;
        }
        return sprShapeList.Get(res);
    }

    public Sprite GetPatternSprName(int shapeIdx, int patternIdx) {
        // Packs both indices into one key, which stays unique while patternIdx is below 1024:
        // shape 1 with pattern 4 gives 1 << 10 | 4 = 1028 and the name "pattern_5_2".
        int key = shapeIdx << 10 | patternIdx;
        int res = -1;
        if (!mPatternIndexDic.TryGetValue(key, out res)) {
            string spriteName = "pattern_" + (patternIdx + 1) + "_" + (shapeIdx + 1);
            res = sprPatternList.GetIndex(spriteName);
            mPatternIndexDic[key] = res;
        }
        return sprPatternList.Get(res);
    }

    public Sprite GetSymbolSprName(int symbolIdx) {
        int res = -1;
        if (!mSymbolIndexDic.TryGetValue(symbolIdx, out res)) {
            string spriteName ="symbol_" + (symbolIdx + 1);
            res = sprSymbolList.GetIndex(spriteName);
            mSymbolIndexDic[symbolIdx] = res;
        }
        return sprSymbolList.Get(res);
    }

    public int ShapeIdx {
        get { return shapeIdx; }
        set {
            if (shapeIdx == value) {
                return;
            }
            shapeIdx = value;
            sprShape.sprite = GetShapeSprName(shapeIdx);
            // The pattern sprite is chosen per shape, so a new shape needs the matching pattern
            // variant.
            sprPattern.sprite = GetPatternSprName(shapeIdx, patternIdx);
        }
    }
    public int ShapeColorIdx {
        get { return shapeColorIdx; }
        set {
            if (value == shapeColorIdx) {
                return;
            }
            shapeColorIdx = value;
            // Color indices must lie within the colors array, or indexing throws.
            sprShape.color = colors[shapeColorIdx];
        }
    }
    public int PatternIdx {
        get { return patternIdx; }
        set {
            if (patternIdx == value) {
                return;
            }
            patternIdx = value;
            sprPattern.sprite = GetPatternSprName(shapeIdx, patternIdx);
        }
    }
    public int PatternColorIdx {
        get { return patternColorIdx; }
        set {
            if (patternColorIdx == value) {
                return;
            }
            patternColorIdx = value;
            sprPattern.color = colors[patternColorIdx];
        }
    }

    public int SymbolIdx {
        get { return symbolIdx; }
        set {
            if (symbolIdx == value) {
                return;
            }
            symbolIdx = value;
            sprSymbol.sprite = GetSymbolSprName(symbolIdx);
        }
    }

    public int SymbolColorIdx {
        get { return symbolColorIdx; }
        set {
            if (symbolColorIdx == value) {
                return;
            }
            symbolColorIdx = value;
            sprSymbol.color = colors[symbolColorIdx];
        }
    }

    /// <summary>
    /// Expects "shape-shapeColor-pattern-patternColor-symbol-symbolColor", for example
    /// "1-0-3-2-5-4"; a null or empty string hides the banner instead.
    /// </summary>
    public void SetFlagStr(string flagStr) {
        if (string.IsNullOrEmpty(flagStr)) {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        var strArr = flagStr.Split('-');
        Utils.Assert(strArr.Length == 6, "flagStr invalid format");
        // Assigns the fields directly, not through the properties, so the equality checks cannot
        // skip any layer; int.Parse throws on a non-numeric part.
        shapeIdx = int.Parse(strArr[0]);
        shapeColorIdx = int.Parse(strArr[1]);
        patternIdx = int.Parse(strArr[2]);
        patternColorIdx = int.Parse(strArr[3]);
        symbolIdx = int.Parse(strArr[4]);
        symbolColorIdx = int.Parse(strArr[5]);
        Flush();
    }

    private void Flush() {
        sprShape.sprite = GetShapeSprName(shapeIdx);
        sprPattern.sprite = GetPatternSprName(shapeIdx, patternIdx);
        sprSymbol.sprite = GetSymbolSprName(symbolIdx);

        sprShape.color = colors[shapeColorIdx];
        sprPattern.color = colors[patternColorIdx];
        sprSymbol.color = colors[symbolColorIdx];
    }
}
