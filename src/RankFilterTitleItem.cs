/*
 * Drives one filter tab of a rank list. SetData fills the text and icon, stores the owning view
 * and type, and wires a click on the background sprite. A click reports the stored type to that
 * view, and Select switches sprites and colors between the selected and normal looks.
 */
using UnityEngine;

public class RankFilterTitleItem : MonoBehaviour{
    public UILabel lblTitleText;
    public UISprite sprIcon;
    public UISprite sprIconBack;
    public UISprite sprBackImage;
    public UISprite sprSelectImage;
    public RankListView.FilterTitleType titleType;

    private RankListView parentView;

    public void SetData(string text, string icon, RankListView.FilterTitleType type, RankListView parnetListView){
        lblTitleText.text = text;
        sprIcon.spriteName = icon;
        parentView = parnetListView;
        titleType = type;

        // The handler is assigned rather than added, so calling SetData again replaces it.
        UIEventListener.Get(sprBackImage.gameObject).onClick = OnSelect;
    }

    public void Select(bool flag){
        if (flag){
            sprIconBack.spriteName = "evt_menu2_bg_selected";
            sprBackImage.spriteName = "com_tab_button";
            sprBackImage.color = new Color(109f / 255, 66f / 255, 31f / 255);
            sprIcon.color = Color.white;
        }
        else{
            sprIconBack.spriteName = "evt_menu2_bg_normal";
            sprBackImage.spriteName = "com_tab_button";
            sprBackImage.color = new Color(59f / 255, 45f / 255, 33f / 255);
            sprIcon.color = new Color(199f / 255, 149f / 255, 94f / 255);
        }

        sprSelectImage.gameObject.SetActive(flag);
    }

    public void OnSelect(GameObject obj){
        // Clicks before SetData, or after the view is destroyed, do nothing.
        if (parentView){
            parentView.OnSelectTitle(titleType);
        }
    }
}
