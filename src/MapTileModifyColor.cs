using UnityEngine;
using proto_structs;

/// <summary>
/// Tints the sprites under this object with the colour of a camp (campColors, indexed by camp
/// value); OnRecycle gives them back their own colours.
/// </summary>
public class MapTileModifyColor : MonoBehaviour
{
    public Color[] campColors = new Color[] { Color.white, Color.white, Color.white, Color.white, Color.white };

    private SpriteRenderer[] renderers;
    private Color[] originalColors;

    public void SetData(CampType camp)
    {
        if (renderers == null)
        {
            renderers = GetComponentsInChildren<SpriteRenderer>();
            originalColors = new Color[renderers.Length];
            for (int i = 0; i < renderers.Length; i++)
            {
                originalColors[i] = renderers[i].color;
            }
        }
        int index = (int)camp;
        Color color = index >= 0 && index < campColors.Length ? campColors[index] : Color.white;
        foreach (SpriteRenderer sr in renderers)
        {
            sr.color = color;
        }
    }

    public void OnRecycle()
    {
        if (renderers == null)
        {
            return;
        }
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].color = originalColors[i];
        }
    }
}
