/*
 * Holds the inspector-wired widgets of the alliance creation screen: name and tag inputs, validity
 * sprites and tips, cost and VIP labels, and the banner slot. Its methods only deselect an input
 * after submit and build the banner from a template.
 */
using UnityEngine;

public class AllianceCreateView : GUIView
{
    const int MAX_NAME_LENGTH = 20;
    const int MAX_TAG_LENGTH = 3;

    public GameObject bannerRoot;
    public UIInput inpName;
    public UIInput inpTag;

    public UIButton btnCreate;
    public UILabel lblNameDesc;
    public UILabel lblTagDesc;
    public UILabel lblCreateButton;
    public UILabel lblNeedMoney;
    public GameObject objViPTips;
    public UILabel lblVipFreeTip;
    public UILabel lblVipLevel;
    public UISprite sprMoneyIcon;

    public UIButton btnChangeFlag;
    public AllianceBanner objFlag;
    public UILabel lblChangeFlag;

    public UISprite sprValidName;
    public UILabel lblValidNameTips;
    public UISprite sprInvalidName;

    public UISprite sprValidTag;
    public UILabel lblValidTagTips;
    public UISprite sprInvalidTag;

    public UILabel lblCreateLevelLimit;

    public UISprite sprValidFlag;
    public UILabel lblValidFlagTips;

    public GameObject createRoot;

    public GameObject allianceBannerTemplate;

    /// <summary>
    /// Clearing isSelected drops focus from the name field once it is submitted; onSubmitTag does
    /// the same for the tag field.
    /// </summary>
    public void onSubmitName()
    {
        inpName.isSelected = false;
    }   
    
    public void onSubmitTag()
    {
        inpTag.isSelected = false;
    }

    /// <summary>
    /// Replaces objFlag with a fresh AllianceBanner cloned from allianceBannerTemplate and parents
    /// it under bannerRoot; the template must carry that component, or objFlag is null and the next
    /// line throws.
    /// </summary>
    public void initBanner()
    {
        GameObject g = GameObject.Instantiate(allianceBannerTemplate) as GameObject;
        objFlag = g.GetComponent<AllianceBanner>();
        Utils.AddChildAndReset(bannerRoot, objFlag.gameObject, true, true);
    }
}
