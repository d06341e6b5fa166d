// Stand-in for NGUI's UIAtlas: a material whose texture holds named sprites (blank placeholders here).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [SerializeField] Material material;
    [SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
    [SerializeField] float mPixelSize = 1f;

    internal Material spriteMaterial
    {
        get { return material; }
        set { material = value; }
    }

    public Texture texture
    {
        get { return material != null ? material.mainTexture : null; }
    }

    internal float pixelSize
    {
        get { return mPixelSize; }
    }

    /// <summary>
    /// No replacement atlas is followed here, unlike NGUI's UIAtlas, which defers to its
    /// replacement.
    /// </summary>
    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData sd in mSprites)
        {
            if (sd != null && sd.name == name) return sd;
        }
        return null;
    }
}
