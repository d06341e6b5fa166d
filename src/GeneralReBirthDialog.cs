/*
 * Fills a rebirth dialog from a RebornInfo and invokes a caller-supplied action when its button is
 * clicked. SetData sets the localized texts and builds drop entries for the general, fragments,
 * skill books, each listed item, experience, silver and growth points. It passes each entry
 * through AddDropItem, which skips zero counts and instantiates itemTmp into the grid. It then
 * reads the gold cost from the consume list and shows or hides the cost icon. OnBtnReBirthClicked
 * runs hdlBtnReBirthHandle when one has been assigned.
 */
using System;
using UnityEngine;

public class GeneralReBirthDialog: GUIDialog
{
    public UILabel title;
    public UILabel desc;
    public UIGrid itemGrid;
    public UILabel btnReBirth;
    public UISprite costIcon;
    public UILabel costLabel;
    public TooltipBtn tip; 
    public GameObject itemTmp;

    public int goldCost = 0;
    public Action hdlBtnReBirthHandle;

    public GeneralReBirthDialog()
    {

    }

    public void SetData(GeneralProxy.RebornInfo info)
    {
        this.title.text =  DI18n.T("button.reborn");
        this.desc.text =   DI18n.T("dialog.general.reborn.get");
        this.btnReBirth.text = DI18n.T("button.reborn");
        this.tip.msg = DI18n.T("hints.general.reborn");

        // The style passed in these calls is overwritten in AddDropItem, so every entry ends up
        // shown with CountRightBottom.
        var generalItem = DropItemVO.CreatDropItemVO(proto_structs.ItemType.ITEM_GENERAL, info.generalName, 1, DropItemVO.DropStyle.CountBelowIcon, true, false);
        var exp = DropItemVO.CreatDropItemVO(proto_structs.ItemType.ITEM_GENERAL_EXP, string.Empty, (int)info.exp, DropItemVO.DropStyle.CountRightBottom, true, false);
        var growth = DropItemVO.CreatDropItemVO(proto_structs.ItemType.ITEM_GENERAL_GROWTH_POINT, string.Empty, (int)info.growth, DropItemVO.DropStyle.CountBelowIcon, true, false);
        var silver = DropItemVO.CreatDropItemVO(proto_structs.ItemType.ITEM_SILVER, string.Empty, (int)info.silver, DropItemVO.DropStyle.CountBelowIcon, true, false);
        var fragment = DropItemVO.CreatDropItemVO(proto_structs.ItemType.ITEM_GENERAL_FRAGMENTS, info.generalName + "_fragment", (int)info.fragment, DropItemVO.DropStyle.CountBelowIcon, true, false);
        var skillbookItem = GDSKit.item.GetInstance("skill_book");
        var skillBook = DropItemVO.CreatDropItemVO(proto_structs.ItemType.ITEM_NORMAL, "skill_book", info.skillbook, DropItemVO.DropStyle.CountBelowIcon, true, false);
        // The call order sets the grid order: general, fragment, skill book, listed items, then
        // experience, silver and growth.
        this.AddDropItem(generalItem, this.itemGrid);
        this.AddDropItem(fragment, this.itemGrid);
        this.AddDropItem(skillBook, this.itemGrid);
        foreach(var oneItem in info.items)
        {
            // Item1 is used as the item name and Item2 as its count, cast to int.
            var item = DropItemVO.CreatDropItemVO(proto_structs.ItemType.ITEM_NORMAL, oneItem.Item1, (int)oneItem.Item2, DropItemVO.DropStyle.CountBelowIcon, true, false);
            this.AddDropItem(item, this.itemGrid);
        }
        this.AddDropItem(exp, this.itemGrid);
        this.AddDropItem(silver, this.itemGrid);
        this.AddDropItem(growth, this.itemGrid);
        // Asks the grid to lay out the children added above, rather than laying them out
        // immediately.
        this.itemGrid.repositionNow = true;

        for(int i = 0; i < info.consumes.Length; ++i)
        {
            var oneCost = info.consumes[i];
            // Only the first consume of type 7 is taken, and the break ignores any later ones;
            // with none, goldCost keeps its current value.
            if (oneCost.consume_type == 7)
            {
                this.goldCost = oneCost.consume_quantity;
                break;
            }
        }
        
        // For example, a quantity of 50 shows the icon with "50", while 0 hides the icon and
        // leaves the label text untouched.
        if(this.goldCost > 0)
        {
            Utils.SetActive(this.costIcon.gameObject, true);
            this.costLabel.text = this.goldCost.ToString();
        }
        else
        {
            Utils.SetActive(this.costIcon.gameObject, false);
        }
    }

    private  void AddDropItem(DropItemVO item, UIGrid grid)
    {
        // A zero count adds no cell, so a reborn result with silver 0 shows no silver entry.
        if (item.count == 0)
            return;
        item.style = DropItemVO.DropStyle.CountRightBottom;
        item.isShowCount = true;
        var go = Utils.AddPrefab(this.itemTmp, grid.gameObject, Vector3.zero);
        DropItem drop = go.GetComponent<DropItem>();
        drop.SetData(item);
        grid.AddChild(drop.transform);
    }

    public void OnBtnReBirthClicked()
    {
        // With no handler assigned, the click does nothing.
        if(this.hdlBtnReBirthHandle != null)
        {
            this.hdlBtnReBirthHandle();
        }
    }
}
