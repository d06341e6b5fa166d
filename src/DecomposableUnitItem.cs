/*
 * Shows the unit's icon and chosen tick. The count label is visible only for fragments, though its
 * text is set for every unit.
 */
using UnityEngine;

/// <summary>
/// One cell of the decompose grid.
/// </summary>
public class DecomposableUnitItem : MonoBehaviour
{
    public UISprite sprIcon;
    public UILabel lblCount;
    public GameObject chosenMark;

    public void SetData(GeneralFragmentProxy.DecomposableUnitVO unit)
    {
        sprIcon.spriteName = unit.ico;
        Utils.SetActive(lblCount.gameObject, unit.isFragment);
        lblCount.text = unit.count.ToString();
        Utils.SetActive(chosenMark, unit.chosen);
    }
}
