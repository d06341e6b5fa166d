using UnityEngine;

/// <summary>
/// A set of 2D sprites kept on an object, picked by index (a camp, a banner part) or looked up
/// by name.
/// </summary>
public class Sprite2DList : MonoBehaviour
{
    public Sprite[] sprites;

    public Sprite Get(int index)
    {
        if (sprites == null || index < 0 || index >= sprites.Length)
        {
            return null;
        }
        return sprites[index];
    }

    /// <summary>
    /// The index of the sprite of that name, or -1.
    /// </summary>
    public int GetIndex(string spriteName)
    {
        if (sprites == null)
        {
            return -1;
        }
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i] != null && sprites[i].name == spriteName)
            {
                return i;
            }
        }
        return -1;
    }
}
