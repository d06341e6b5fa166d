/*
 * Renders the first-recharge panel. Init writes the localized texts and shows the Pay or the Claim
 * button according to the first-charge state. SetListData creates one DropItem per reward under
 * the grid and loads a spine model for the first general among them, falling back to a static
 * texture. The button forwards to whatever callback the mediator supplied. The name of a loaded
 * spine is remembered, so the next SetListData call can unload it first.
 */
using UnityEngine;
using System;
using GDSKit;
using proto_structs;

public class ActivityFirstPayView : GUIView {
    public UILabel lblDescFront1;
    public UILabel lblDescFront2;
    public UILabel lblDescFront3;
    public UILabel LblPrice;
	public GameObject btnStatusPay;
	public GameObject btnStatusGet;
    public UIGrid gridItems;
    public GameObject SpineRoot;
    public LoadTexture GeneralImg;
    public UILabel lbBtnPay;
    public UILabel lbBtnGet;

    public DropItem dropItemTemplate;

    private bool mPaid;
    private Action mBtnClkFunc;
    /// <summary>
    /// Resource name of the spine that actually loaded; it stays empty when nothing loaded or when
    /// the texture fallback was used. UnLoadPrefab reads and clears it.
    /// </summary>
    private string mLoadedSpineName = string.Empty;
    public ActivityFirstPayView() { }

    public void Init() {
        string m = DI18n.T("common.moneysign");
        string strMoneySign = Utils.GetStrFromUnicode(m);
        lblDescFront1.text = DI18n.T("dialog.first_payment.desc.part1");
        lblDescFront2.text = DI18n.T("dialog.first_payment.desc.part2");
        lblDescFront3.text = DI18n.T("dialog.first_payment.desc.part3");

        var firstChargeState = App.ProxyMgr.PaymentProxy.GetFirstChargeState();
        // NOT_EXISTS shows Pay, NOT_CLAIMED shows Claim, and CLAIMED or any other state hides
        // both.
        if (firstChargeState == FirstRechargeStatusType.NOT_EXISTS) {
			Utils.SetActive(btnStatusPay,true);
			Utils.SetActive(btnStatusGet,false);
        } else if (firstChargeState == FirstRechargeStatusType.NOT_CLAIMED) {
			Utils.SetActive(btnStatusPay,false);
			Utils.SetActive(btnStatusGet,true);
        } else {
			Utils.SetActive(btnStatusPay,false);
			Utils.SetActive(btnStatusGet,false);
        }

        LblPrice.text = DI18n.T("dialog.first_payment.anyprice");
        string d = DI18n.T("dialog.first_payment.title");

        lbBtnPay.text = DI18n.T("button.payment");
        lbBtnGet.text = DI18n.T("button.claim");
    }

    public void SetBtnClickFunc(Action func) {
        mBtnClkFunc = func;
    }

    public void SetListData(DropItemVO[] data_list) {
        // Releases the spine from an earlier call before this call may load a new one.
        UnLoadPrefab();

        bool hasSpine = false;
        for (int i = 0, count = data_list.Length; i < count; ++i) {
            GameObject dropItemObj = UnityEngine.Object.Instantiate(dropItemTemplate.gameObject) as GameObject;
            Utils.AddChildAndReset(gridItems.gameObject, dropItemObj);

            DropItem dropItem = dropItemObj.GetComponent<DropItem>();
            var data = data_list[i];
            dropItem.SetData(data);

            // Only the first general-type reward gets a spine, because hasSpine blocks the rest:
            // for [item, general A, general B] only A is loaded.
            if (!hasSpine && data.itemType == proto_structs.ItemType.ITEM_GENERAL) {
                LoadSpine(data.mGeneralInfo.name);
                hasSpine = true;
            }
        }
        // Repositions the grid once after all items are added, so the new children are laid out.
        gridItems.Reposition();
    }

    private void LoadSpine(string general_name) {
        var general_finalinfo = App.ProxyMgr.GeneralProxy.GetGeneralFinalInfo(general_name);
        var spineName = "Spine_" + general_finalinfo.avatar;
        // A null result means no prefab came back. In that case the texture named from the same
        // avatar is shown; otherwise the texture is hidden and the spine name is recorded for
        // unloading.
        Utils.AddPrefab(this, spineName, SpineRoot, new UnityEngine.Vector3(0, 0, 0), delegate(GameObject spine) {
            if (spine == null) {
                GeneralImg.spriteName = "gnr_tex_" + general_finalinfo.avatar;
                GeneralImg.gameObject.SetActive(true);
            } else {
                GeneralImg.gameObject.SetActive(false);
                mLoadedSpineName = spineName;
            }
            return;
        }, true);
    }

    private void UnLoadPrefab() {
        if (!string.IsNullOrEmpty(mLoadedSpineName)) {
            App.ResMgr.Unload(mLoadedSpineName, typeof(GameObject));
        }
        mLoadedSpineName = string.Empty;
    }

    /// <summary>
    /// UI button entry point; it does nothing until SetBtnClickFunc has been called.
    /// </summary>
    public void OnBtnClick() {
        if (mBtnClkFunc != null) {
            mBtnClkFunc();
        }
    }
}
