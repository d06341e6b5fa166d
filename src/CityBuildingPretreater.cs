/*
 * Swaps the tree sprites inside a building for the tree of the selected camp. SetCamp must run
 * first: it stores the camp index, picks that camp's sprite and collects the names of every
 * assigned tree sprite. Until then Pretreat does nothing. Pretreat scans all SpriteRenderers,
 * inactive ones included, and replaces any sprite whose name matches a collected name.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityBuildingPretreater : MonoBehaviour
{
    private const int CampCount = 4;
    private const string TreeSpriteName = "tree_0";

    public Sprite northTree = null;
    public Sprite westTree = null;
    public Sprite southTree = null;
    public Sprite eastTree = null;
    private Dictionary<int, string> treeNames = null;
    private Sprite dstTree = null;

    private int camp = -1;

    public void SetCamp(int camp)
    {
        this.camp = camp;

        // Index 2 maps to eastTree and 3 to southTree. A camp outside 0–3 throws
        // KeyNotFoundException at the lookup below.
        Dictionary<int, Sprite> campTrees = new Dictionary<int, Sprite>
        {
            { 0, northTree },
            { 1, westTree },
            { 2, eastTree },
            { 3, southTree },
        };

        dstTree = campTrees[camp];

        // Rebuilt on each call; unassigned sprites are left out, since reading their name would
        // fail.
        treeNames = new Dictionary<int, string>();
        foreach (KeyValuePair<int, Sprite> kvp in campTrees)
        {
            if (kvp.Value != null)
            {
                treeNames.Add(kvp.Key, kvp.Value.name);
            }
        }
    }

    public void Pretreat(GameObject building)
    {
        // 替换树
        ReplaceTree(building);
    }
    
    private void ReplaceTree(GameObject building)
    {
        if (building == null)
        {
            return;
        }

        if (camp < 0 || camp >= CampCount)
        {
            return;
        }

        if (treeNames == null)
        {
            return;
        }

        if (dstTree == null)
        {
            return;
        }

        SpriteRenderer[] spriteRenders = building.transform.GetComponentsInChildren<SpriteRenderer>(true);
        foreach (SpriteRenderer spriteRender in spriteRenders)
        {
            if ((spriteRender == null) || (spriteRender.sprite == null))
            {
                continue;
            }

            // Matching is by sprite name only, so the camp's own tree also matches and is simply
            // reassigned.
            if (treeNames.ContainsValue(spriteRender.sprite.name))
            {
                spriteRender.sprite = dstTree;

                if (dstTree.texture != null)
                {
                    // Sorting order comes from the text after the texture name's last underscore,
                    // e.g. "tree_3" gives 3. If parsing fails, the order is left unchanged.
                    int index = dstTree.texture.name.LastIndexOf('_');
                    string indexStr = dstTree.texture.name.Substring(index + 1);
                    int sortingOrder = -1;
                    if (int.TryParse(indexStr, out sortingOrder))
                    {
                        spriteRender.sortingOrder = sortingOrder;
                    }
                }
            }
        }
    }
}
