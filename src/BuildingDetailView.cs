/*
 * Dialog showing a building's name, level, description and available actions. SetData stores the
 * ViewModel, fills the header labels and icon, and starts LoadSubView. LoadSubView creates or
 * destroys the requirement and unlock-tip subviews to match the model, then calls
 * AfterLoadSubView, which shows, enables and labels the action buttons for the model's Type.
 * Button clicks are passed on to the hdl* delegates, which the owner of the dialog assigns.
 * AfterLoadSubView reads vm, so it depends on SetData having run first.
 */
using System;
using System.Collections;
using proto_structs;
using UnityEngine;

public class BuildingDetailView : GUIDialog
{
    public UISprite sprTitle; // building icon
    public UILabel lblTitle; // building name
    public UILabel lblLevel;
    public UILabel lblDesc;

    public UILabel lblFixNextLevel;
    public UIButton btnBack;
    public UILabel lblTime;

    public UIButton btnBuild;
    public UILabel lblBuild;
    public UIButton btnInstant;
    public UILabel lblInstantCost;
    public UILabel lblInstant;
    public UIButton btnCancel;
    public UILabel lblCancel;
    public UIButton btnSpeedUp;
    public UILabel lblSpeedUp;
    public UIButton btnFreeSpeedUp;
    public UILabel lblFreeSpeedUp;
    public UIButton btnMoreInfo;
    public UILabel lblMoreInfo;

    public GameObject goBuildingIcon;
    public Transform trActionGroup;
    public Transform trBuildingIcon;
    public Transform trLeftRequireAnchor;
    public Transform trLeftLevelTipAnchor;
    public Transform trRightLevelTipAnchor;
    public Transform trRightIconAnchor;

    public RequirementView pfbRequirementView;
    public UnlockTipView pfbUnlockTipView;

    public Color buildNameColor;
    public Color levelColor;

    /// <summary>
    /// Created from the prefabs by LoadSubView and kept across SetData calls until recreateAll is
    /// set or the matching show flag is false.
    /// </summary>
    [HideInInspector] public RequirementView requirementView;
    [HideInInspector] public UnlockTipView unlockTipView;

    /// <summary>
    /// 使用传入vo的类型
    /// </summary>
    public class ViewModel
    {
        public bool recreateAll; // 删除所有view，需要从avatar载入
        public uint buildingLevel; // 用于特殊建筑自行计算等级
        /// <summary>
        /// Chooses the button layout in AfterLoadSubView, and Info also moves the unlock tips to
        /// the left anchor.
        /// </summary>
        public Type type;
        public Building building;
        public bool showRequirement;
        /// <summary>
        /// Build and Upgrade read isOk to enable the build button and IsExchangeable to enable the
        /// instant button. It is also passed to RequirementView.
        /// </summary>
        public RequirementProxy.CheckResult requirement;
        public System.Collections.Generic.List<Tupple<bool, EventDelegate.Callback>> jumpHooks;
        public bool showBuildingIcon; // 展示建筑等级与info
        public bool showUnlock; // 展示unlocked功能card
        public System.Collections.Generic.List<UnlockTipVO> unlocktips;
        /// <summary>
        /// Shown through TimeFormatter.FormatH2M2S2Trim on the time label for Build and Upgrade.
        /// </summary>
        public int time;
        /// <summary>
        /// Shown as the instant-action cost for Build and Upgrade.
        /// </summary>
        public int ruby;
        /// <summary>
        /// In CancelOrSpeedUp, picks the free speed-up button over the paid one.
        /// </summary>
        public bool freeSpeedUp;
    }

    public enum Type
    {
        /// <summary>
        /// Invalid, or any value not handled, makes AfterLoadSubView throw NotSupportedException.
        /// </summary>
        Invalid,
        Build,
        Upgrade,
        CancelOrSpeedUp,
        Info
    }

    /// <summary>
    /// Invoked by the matching OnBtn*Clicked method. A null delegate makes that click do nothing.
    /// </summary>
    public System.Action hdlBtnBuildClicked;
    public System.Action hdlInstantClicked;
    public System.Action hdlSpeedUpClicked;
    public System.Action hdlFreeSpeedUpClicked;
    public System.Action hdlCancelClicked;
    public System.Action hdlMoreInfoClicked;

    /// <summary>
    /// Set by SetData and read by LoadSubView and AfterLoadSubView.
    /// </summary>
    ViewModel vm;

    public void SetData(ViewModel vm)
    {
        this.vm = vm;

        lblMoreInfo.text = DI18n.T("button.detail");
        // The NGUI [-] tag ends the color started by the prefix, so the name and the level can
        // carry different colors.
        string btitle = Utils.Color2NGUIPrefix(this.buildNameColor) + DI18n.T("building." + vm.building.name + ".name") + "[-]";
        string blevel = Utils.Color2NGUIPrefix(this.levelColor) + DI18n.T("common.level") + " " + vm.building.level + "[-]";
        lblTitle.text = btitle + "   " + blevel;
        lblDesc.text = DI18n.T("building." + vm.building.name + ".desc");

        // 背景icon
        trBuildingIcon.GetComponent<LoadTexture>().spriteName = "building_icon_" + vm.building.name;
        // 加载子界面
        App.TaskMgr.Exec(LoadSubView());

        // 新手FTE
        FTEMask.AddTrigger("BuildingDialogBuildButton", btnBuild.gameObject, FTEMask.FoucsShape.RECT, Vector3.zero, Vector3.zero);
        // Registers the dialog's buttons under fixed names for the FTE mask. The free speed-up
        // button is highlighted with a circle, and the others with a rectangle.
        FTEMask.AddTrigger("BuildingDialogFreeButton", btnFreeSpeedUp.gameObject, FTEMask.FoucsShape.CIRCLE, Vector3.zero, Vector3.zero);
        FTEMask.AddTrigger("BuildingDialogSpeedUpButton", btnSpeedUp.gameObject, FTEMask.FoucsShape.RECT, Vector3.zero, Vector3.zero);
    }

    IEnumerator LoadSubView()
    {
        // A destroyed Unity object compares equal to null, so after DestroyImmediate the check
        // below creates a fresh subview.
        if (vm.recreateAll || !vm.showRequirement)
        {
            if (this.requirementView != null)
            {
                DestroyImmediate(this.requirementView.gameObject);
            }
        }
        if (vm.showRequirement)
        {
            // An existing subview is not filled again, so new requirement data reaches it only
            // when recreateAll is set.
            if (this.requirementView == null)
            {
                this.requirementView = Instantiate<RequirementView>(pfbRequirementView);
                Utils.AddChildAndReset(trLeftRequireAnchor.gameObject, this.requirementView.gameObject, true, true);
                requirementView.SetData(vm.requirement, vm.jumpHooks);
            }
        }

        if (vm.recreateAll || !vm.showUnlock)
        {
            if (this.unlockTipView != null)
            {
                DestroyImmediate(this.unlockTipView.gameObject);
            }
        }
        if (vm.showUnlock)
        {
            if (this.unlockTipView == null)
            {
                this.unlockTipView = Instantiate<UnlockTipView>(pfbUnlockTipView);
                // The Info layout puts the tips on the left; every other type puts them on the
                // right anchor.
                if (vm.type == Type.Info)
                {
                    Utils.AddChildAndReset(trLeftLevelTipAnchor.gameObject, this.unlockTipView.gameObject, true, true);
                    this.unlockTipView.SetData(vm.unlocktips);
                }
                else
                {
                    Utils.AddChildAndReset(trRightLevelTipAnchor.gameObject, this.unlockTipView.gameObject, true, true);
                    UIPanel parentPnl = trRightLevelTipAnchor.gameObject.GetComponentInParent<UIPanel>();
                    UIPanel[] childrenPnl = this.unlockTipView.gameObject.GetComponentsInChildren<UIPanel>();

                    this.unlockTipView.SetData(vm.unlocktips);
                }
            }
        }

        // recreateAll also clears everything placed under the right icon anchor.
        if (vm.recreateAll)
        {
            if (trRightIconAnchor.childCount > 0)
            {
                int n = trRightIconAnchor.childCount;
                // Children are removed from the last index down, because DestroyImmediate detaches
                // each child at once and would shift the indices of the ones after it.
                for (int k = 0; k < n; k++)
                    DestroyImmediate(trRightIconAnchor.transform.GetChild(n - 1 - k).gameObject);
            }
        }

        // Runs synchronously before the coroutine ends, so the buttons are set up only once the
        // subviews exist.
        this.AfterLoadSubView();
        yield break;
    }

    public void AfterLoadSubView()
    {
        // Build and Upgrade share the same setup and differ only in the localized labels. The
        // instant button is visible only when AppEnv.IsDebug is true.
        if (vm.type == Type.Build)
        {
            trActionGroup.gameObject.SetActive(true);
            Utils.SetActive(btnBuild.gameObject, true);
            btnBuild.isEnabled = vm.requirement.isOk;
            Utils.SetActive(btnInstant.gameObject, AppEnv.IsDebug);
            btnInstant.isEnabled = vm.requirement.IsExchangeable;
            Utils.SetActive(btnCancel.gameObject, false);
            Utils.SetActive(btnSpeedUp.gameObject, false);
            Utils.SetActive(btnFreeSpeedUp.gameObject, false);
            Utils.SetActive(this.lblFixNextLevel.gameObject, true);
            Utils.SetActive(this.btnMoreInfo.gameObject, false);
            this.lblInstantCost.text = "" + vm.ruby;

            lblBuild.text = DI18n.T("button.build");
            lblInstant.text = DI18n.T("button.instant-build");
            this.lblTime.text = TimeFormatter.FormatH2M2S2Trim(vm.time);

            this.lblFixNextLevel.text = DI18n.T("common.next_level");

        }
        else if (vm.type == Type.Upgrade)
        {
            trActionGroup.gameObject.SetActive(true);
            Utils.SetActive(btnBuild.gameObject, true);
            btnBuild.isEnabled = vm.requirement.isOk;
            Utils.SetActive(btnInstant.gameObject, AppEnv.IsDebug);
            btnInstant.isEnabled = vm.requirement.IsExchangeable;
            Utils.SetActive(btnCancel.gameObject, false);
            Utils.SetActive(btnSpeedUp.gameObject, false);
            Utils.SetActive(btnFreeSpeedUp.gameObject, false);
            Utils.SetActive(this.lblFixNextLevel.gameObject, true);
            Utils.SetActive(this.btnMoreInfo.gameObject, false);
            this.lblInstantCost.text = "" + vm.ruby;

            lblBuild.text = DI18n.T("button.upgrade");
            lblInstant.text = DI18n.T("button.instant-upgrade");
            lblTime.text = TimeFormatter.FormatH2M2S2Trim(vm.time);

            this.lblFixNextLevel.text = DI18n.T("common.next_level");
        }
        else if (vm.type == Type.Info)
        {
            trActionGroup.gameObject.SetActive(false);
            Utils.SetActive(btnBuild.gameObject, false);
            Utils.SetActive(btnInstant.gameObject, false);
            Utils.SetActive(btnCancel.gameObject, false);
            Utils.SetActive(btnSpeedUp.gameObject, false);
            Utils.SetActive(btnFreeSpeedUp.gameObject, false);
            Utils.SetActive(this.lblFixNextLevel.gameObject, false);
            // The more-info button is hidden only for secondary_economycenter and
            // secondary_militarycenter.
            Utils.SetActive(this.btnMoreInfo.gameObject, !vm.building.name.Equals("secondary_economycenter") && !vm.building.name.Equals("secondary_militarycenter"));
        }
        else if (vm.type == Type.CancelOrSpeedUp)
        {
            // The cancel button stays hidden and disabled, and exactly one of the two speed-up
            // buttons is shown.
            trActionGroup.gameObject.SetActive(true);
            Utils.SetActive(btnBuild.gameObject, false);
            Utils.SetActive(btnInstant.gameObject, false);
            Utils.SetActive(btnCancel.gameObject, false);
            Utils.SetActive(this.lblFixNextLevel.gameObject, true);
            Utils.SetActive(this.btnMoreInfo.gameObject, false);

            btnCancel.isEnabled = false; // 暂时转菊花
            lblCancel.text = DI18n.T("button.cancel");
            this.lblFixNextLevel.text = DI18n.T("common.next_level");
            if (vm.freeSpeedUp)
            {
                Utils.SetActive(btnSpeedUp.gameObject, false);
                Utils.SetActive(btnFreeSpeedUp.gameObject, true);
                lblFreeSpeedUp.text = DI18n.T("button.free-speedup");
            }
            else
            {
                Utils.SetActive(btnSpeedUp.gameObject, true);
                Utils.SetActive(btnFreeSpeedUp.gameObject, false);
                lblSpeedUp.text = DI18n.T("button.speedup");
            }
        }
        else
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Each click handler calls its delegate only when one has been assigned.
    /// </summary>
    public void OnBtnBuildClicked()
    {
        if (this.hdlBtnBuildClicked != null)
        {
            hdlBtnBuildClicked();
        }

    }

    /// <summary>
    /// Bound to the instant button and invokes hdlInstantClicked.
    /// </summary>
    public void OnBtnInstanceClicked()
    {
        if (this.hdlInstantClicked != null)
        {
            hdlInstantClicked();
        }
    }

    public void OnBtnCancelClicked()
    {
        if (this.hdlCancelClicked != null)
        {
            hdlCancelClicked();
        }
    }

    public void OnBtnSpeedUpClicked()
    {
        if (this.hdlSpeedUpClicked != null)
        {
            hdlSpeedUpClicked();
        }
    }

    public void OnBtnFreeSpeedUpClicked()
    {
        if (this.hdlFreeSpeedUpClicked != null)
        {
            hdlFreeSpeedUpClicked();
        }
    }

    public void OnBtnMoreInfoClicked()
    {
        if (this.hdlMoreInfoClicked != null)
        {
            hdlMoreInfoClicked();
        }
    }
}
