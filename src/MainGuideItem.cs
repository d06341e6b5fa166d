/*
 * A top-level row of the guide list. SetData fills its localized title and icon from a guide_book
 * record, and the arrow button toggles the row's flip state. ChangeChildPositionAction stacks the
 * SecondGuideItem rows that add themselves to childList, pushing each row down by the heights its
 * earlier siblings contribute.
 */
using UnityEngine;
using System.Collections.Generic;
using GDSKit;
public class MainGuideItem : MonoBehaviour {
    public UISprite arrawSprite;
    public UISprite sprTitle;
    public UILabel lblTitle;
    public GameObject childAnchor;
    public List<SecondGuideItem> childList;
	
    public void SetData(guide_book bookItem)
    {
        lblTitle.text = DI18n.T("dialog.guide_book." + bookItem.guide_book_name + ".name");
        sprTitle.spriteName = bookItem.guide_book_icon;
    }

    public void OnPullDownBtnClick()
    {
        if (arrawSprite.flip.Equals(UIBasicSprite.Flip.Nothing))
        {
            arrawSprite.flip = UIBasicSprite.Flip.Vertically;
        }
        else
        {
            // Only the switch back to Nothing moves the view. It centres on this row, or springs a
            // clipped panel toward the offset that puts the row at the panel origin, keeping axes
            // that cannot scroll at their current value and lowering the target by 157 on y.
            arrawSprite.flip = UIBasicSprite.Flip.Nothing;
            //角标归位
            var center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
            var panel = NGUITools.FindInParents<UIPanel>(gameObject);
            if (center != null)
            {
                if (center.enabled) center.CenterOn(transform);
            }
            else if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
            {
                var drag = panel.GetComponent<UIScrollView>();
                var cb = panel.cachedTransform;
                var pos = -cb.InverseTransformPoint(transform.position);

                if (!drag.canMoveHorizontally) pos.x = cb.localPosition.x;
                if (!drag.canMoveVertically) pos.y = cb.localPosition.y;
                SpringPanel.Begin(panel.cachedGameObject, pos - new Vector3(0, 157), 6f);
            }
        }
    }

    public void ChangeChildPositionAction()
    {
        float sumChildLength = 0.0f;
        for (int i = 0; i < childList.Count; i++)
        {
            // Rows step 114 down from y -121. Example: if child 0 adds -146 and child 1 adds
            // nothing, child 1 lands at -121 - 114 - 146 = -381.
            childList[i].transform.localPosition = new Vector3(0, -121 - i * 114 + sumChildLength, 0);
            if (childList[i].arrawSprite.flip.Equals(UIBasicSprite.Flip.Nothing))
            {
                sumChildLength += childList[i].sumChildHeight;
            }
        }
    }
}
