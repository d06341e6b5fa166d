/*
 * A second-level guide row. SetData fills the title and icon, registers the row in its parent's
 * childList, and builds either a group with an arrow and a precomputed child height or a leaf with
 * a go button and one star per rate point. Toggling the arrow makes the parent lay its rows out
 * again. The go button sends the book name and unlock name to the handler given to SetData.
 */
using UnityEngine;
using System;
using GDSKit;
public class SecondGuideItem : MonoBehaviour {
    public UISprite arrawSprite;
    public UISprite sprTitle;
    public UILabel lblTitle;
    public UIButton btnGoGuide;
    public GameObject starAnchor;
    public GameObject childAnchor;
    public GameObject starTemplate;
    public Color starColor;

    Action<string,string> onBtnClickHandler;

    string title;
    string unLock;

    MainGuideItem parentMenu;
    public float sumChildHeight;

    int starWidth = 53;

    public void SetData(guide_book bookItem, Action<string,string> clickHandler = null, MainGuideItem parent = null)
    {
        lblTitle.text = DI18n.T("dialog.guide_book." + bookItem.guide_book_name + ".name");
        title = bookItem.guide_book_name;
        sprTitle.spriteName = bookItem.guide_book_icon;

        parentMenu = parent;
        // parent defaults to null but is used here, so callers have to pass it.
        parentMenu.childList.Add(this);
        
        unLock = bookItem.guide_book_function_unlock_name;
        
        if (bookItem.guide_book_rate.Equals(0))
        {
            Utils.SetActive(arrawSprite.gameObject, true);
            Utils.SetActive(btnGoGuide.gameObject, false);
            
            // A first low-hierarchy id of 0 means no children, which also requires the list to be
            // non-empty. Example: 5 ids give rowNum (5 - 1) / 2 = 2 and sumChildHeight -146 - 270
            // = -416.
            if(bookItem.guide_book_low_hierarchy_id[0].Equals(0))
            {
                sumChildHeight = 0.0f;
            }
            else
            {
                int rowNum = (bookItem.guide_book_low_hierarchy_id.Count - 1) / 2;
                sumChildHeight = -146 - 135 * rowNum;
            }
        }
        else
        {
            Utils.SetActive(arrawSprite.gameObject, false);
            Utils.SetActive(btnGoGuide.gameObject, true);
            for (int i = 0; i < bookItem.guide_book_rate; i++)
            {
                // Stars start at x 0 and sit 53 apart, so a rate of 3 places them at x 0, 53 and
                // 106.
                GameObject star = Utils.AddPrefab(starTemplate, starAnchor, new Vector3(starWidth * i, 0, 0));
                star.GetComponent<UISprite>().color = starColor;
                Utils.SetActive(star, true);
            }
        }
        onBtnClickHandler = clickHandler;
    }

    public void OnPullDownBtnClick()
    {
        if(arrawSprite.flip.Equals(UIBasicSprite.Flip.Nothing))
        {
            arrawSprite.flip = UIBasicSprite.Flip.Vertically;
        }
        else
        {
            arrawSprite.flip = UIBasicSprite.Flip.Nothing;
        }
        parentMenu.ChangeChildPositionAction();
    }

    public void onGoBtnClick()
    {
        if(onBtnClickHandler != null)
        {
            onBtnClickHandler(title,unLock);
        }
    }
}
