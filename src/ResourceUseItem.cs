/*
 * Shows one item row with its icon, quality colour, name and owned count, and passes its item to
 * CallbackUse when the use button is clicked.
 */
using System;
using UnityEngine;

public class ResourceUseItem : MonoBehaviour
{
    public System.Action<ItemVO> CallbackUse;
    public LoadTexture texIcon;
    public UISprite spriteQuality;
    public UILabel labelTitle;
    public UILabel labelCount;
    public UILabel labelCountValue;
    public UIButton buttonUse;

    private ItemVO vo;

    public void Init()
    {
        labelCount.text = DI18n.T("common.own");
        buttonUse.title.text = DI18n.T("button.use");
        // Plain assignment replaces any earlier handler, so calling Init again on a reused row
        // adds no duplicate clicks.
        UIEventListener.Get(buttonUse.gameObject).onClick = OnUse;
    }

    public void SetData(ItemVO vo)
    {
        this.vo = vo;
        labelTitle.text = vo.name;
        texIcon.spriteName = vo.item.item_icon;
        spriteQuality.color = Utils.getQualityColor(vo.item.item_quality);
        labelCountValue.text = App.ProxyMgr.PlayerItemProxy.GetItemCount(vo.item.item_name).ToString();
    }

    public void Dispose()
    {
        UIEventListener.Get(buttonUse.gameObject).onClick = null;
    }

    /// <summary>
    /// Sends the item from the latest SetData call.
    /// </summary>
    private void OnUse(GameObject go)
    {
        CallbackUse(vo);
    }
}
