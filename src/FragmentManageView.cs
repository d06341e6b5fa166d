/*
 * Runs the fragment management panel. Start localizes the static labels, and SetGridData fills the
 * fragment grid and switches between the content panels and the empty-state labels. SetDisplayData
 * shows the chosen general as a Spine prefab, or as a texture when no prefab comes back, tinted by
 * whether the general is already owned. The name of the loaded Spine prefab is kept so that
 * UnLoadPrefab can release it before the next load and on destroy. PlayCompositeEffect and
 * OnDisable form a pair: disabling hides the effect and stops the animator, and playing turns both
 * back on.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;
using System;
using GDSKit;

public class FragmentManageView : GUIView {

    public UILabel lblBlankGrid;
    public UILabel lblBlankInfo;

    public UILabel lblAlreadyHave;
    public UISprite sprBgAlreadyHave;
    public GameObject boardAlreadyHave;
    public UILabel lblBtnComposite;
    public UILabel lblCompositeDesc;

    public FragmentGrid fragmentGrid;
    public FragmentComposite fragmentComposite;

    public GeneralColor generalColor;

    public GameObject displayRoot;
    public UILabel lblGeneralName;
    public UISprite sprQuality;
    public LoadTexture texGeneral;
    public GameObject spineRoot;

    public GameObject compositeEffect;
    public Animator composeAnimator;

    /// <summary>
    /// Alpha 0.55 tint for a general that is not owned yet; completeGeneralColor is the fully
    /// opaque tint for an owned one.
    /// </summary>
    public Color fragmentGeneralColor = new Color(1, 1, 1, 0.55f);
    private static Color completeGeneralColor = new Color(1, 1, 1, 1);
    /// <summary>
    /// Stays empty unless a Spine prefab actually loaded, so UnLoadPrefab skips the unload when
    /// only the fallback texture was shown.
    /// </summary>
    private string mLoadedSpineName = string.Empty;


    void Start() {
        lblAlreadyHave.text = DI18n.T("dialog.general.composite.alreadyhave");
        lblCompositeDesc.text = DI18n.T("dialog.general.composite.title");
        lblBtnComposite.text = DI18n.T("button.composite");
        lblBlankGrid.text = DI18n.T("dialog.general.no.pieces");
        lblBlankInfo.text = DI18n.T("dialog.general.no.select.general");
    }

    public void Init() {
        fragmentGrid.needUpgradeFlag = true;
        fragmentGrid.Init();
    }

    /// <summary>
    /// When isGetGeneral is true, the display and composite panels keep their current visibility,
    /// and only the empty-state labels and the grid change. An empty list shows both blank labels.
    /// </summary>
    public void SetGridData(List<FragmentGridItem.FragmentVO> vos,bool isGetGeneral = false) {
        if (!isGetGeneral) {
            Utils.SetActive(displayRoot, vos.Count > 0);
            Utils.SetActive(fragmentComposite.gameObject, vos.Count > 0);
        }

        Utils.SetActive(lblBlankGrid.gameObject, vos.Count <= 0);
        Utils.SetActive(lblBlankInfo.gameObject, vos.Count <= 0);

        fragmentGrid.SetData(vos);
    }

    public void SetDisplayData(general_stats gds, FragmentComposite.CompositeVO vo) {
        string avatar = gds.general_icon.ToLower();
        // Clears the old instance and releases its resource before the new load, so at most one
        // Spine prefab is tracked at a time.
        Utils.DestroyAllChildren(spineRoot);
        UnLoadPrefab();
        string prefabName = "Spine_" + avatar;
        Utils.AddPrefab(this, prefabName, spineRoot, Vector3.zero, (GameObject spine) => {
            // The fallback texture always uses the fragment tint, whatever vo.generalAlreadyExist
            // says.
            if (null == spine) {
                texGeneral.spriteName = "gnr_tex_" + avatar;
                Utils.SetActive(texGeneral.gameObject, true);
                texGeneral.color = fragmentGeneralColor;
            }
            else {
                mLoadedSpineName = prefabName;
                Utils.ModifySkeletonColor(spine, vo.generalAlreadyExist ? completeGeneralColor : fragmentGeneralColor);
                Utils.SetActive(texGeneral.gameObject, false);
            }
        }, true);

        sprQuality.spriteName = "general_quality" + gds.general_quality;
        // Quality is 1-based against the colors array: quality 1 maps to colors[0], quality 3 to
        // colors[2].
        lblGeneralName.color = generalColor.colors[gds.general_quality - 1];
        lblGeneralName.text = DI18n.T("general." + gds.general_name + ".name");

        lblGeneralName.GetComponent<GUIAnchor>().SetDirty();
        Utils.SetActive(boardAlreadyHave, vo.generalAlreadyExist);
    }

    public void SetCompositeData(FragmentComposite.CompositeVO vo) {
        fragmentComposite.SetData(vo);
    }


    public void PlayCompositeEffect(Color color) {
        composeAnimator.enabled = true;
        // Switching the effect off and then on restarts it, even if it was already active from an
        // earlier play.
        compositeEffect.SetActive(false);
        compositeEffect.SetActive(true);
        foreach (var particle in compositeEffect.GetComponentsInChildren<ParticleSystem>()) {
            particle.startColor = color;
        }
        composeAnimator.Play("ComposeAnimation");
    }

    void OnDestroy() {
        UnLoadPrefab();
    }

    private void UnLoadPrefab() {
        if (!string.IsNullOrEmpty(mLoadedSpineName)) {
            App.ResMgr.Unload(mLoadedSpineName, typeof(GameObject));
        }
        // Cleared even when it was already empty, so a second call does nothing.
        mLoadedSpineName = string.Empty;
    }

    void OnDisable() {
        compositeEffect.SetActive(false);
        composeAnimator.enabled = false;
    }
}
