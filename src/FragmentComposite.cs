/*
 * Fills one compose card from a CompositeVO: button state, frame sprite, quality tint, a general
 * icon with a cut-corner outline and the fragment count. Button clicks go to the assigned handlers
 * with that same VO.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GDSKit;

public class FragmentComposite : MonoBehaviour {

    public UIButton btnComposite;
    /// <summary>
    /// 武将图标
    /// </summary>
    public PolygonSprite sprGeneral;
    /// <summary>
    /// 武将品质
    /// </summary>
    public UISprite sprQuality;
    /// <summary>
    /// 激活状态底框
    /// </summary>
    public UISprite sprCompose;
    /// <summary>
    /// 碎片数量
    /// </summary>
    public UILabel lblFragmentNumber;

    public GeneralColor generalColor;

    public Action<CompositeVO> hdlCompositeClick;
    public Action<CompositeVO> hdlFragmentClick;

    /// <summary>
    /// Set by SetData; both click handlers do nothing until it is set.
    /// </summary>
    CompositeVO _vo;

    static Color disabledColor = new Color(0.6392157f, 0.6745098f, 0.73333335f);//a3acbb
    static Color enabledColor = new Color(0.09411765f, 0.77254903f, 0f);
    public void SetData(CompositeVO vo) {
        _vo = vo;

        // The button and the frame both follow canComposite, not enoughFragmentNumber.
        btnComposite.isEnabled = _vo.canComposite;
        sprCompose.spriteName = _vo.canComposite ? ("com_frame_activation") : ("com_frame_normal");
        // general_quality is 1-based, so quality 1 uses colors[0].
        sprQuality.color = generalColor.colors[_vo.generalGDS.general_quality - 1];
        sprGeneral.spriteName = "gnr_icon_" + _vo.generalGDS.general_name.ToLower();
        // Six points in normalized coordinates cut two opposite corners of the icon square by
        // 0.292 of a side.
        sprGeneral.ClearAndAddPolygon(new List<Vector2> {
                new Vector2(1, 0),
                new Vector2(0.292f, 0),
                new Vector2(0, 0.292f),
                new Vector2(0, 1),
                new Vector2(0.708f, 1),
                new Vector2(1, 0.708f),
            });

        // When enough, the label reads for example "3/3" in enabledColor. Otherwise each part gets
        // its own inline NGUI color tag, and the label color is reset to white so the tags show
        // unaltered.
        if (_vo.enoughFragmentNumber) {
            lblFragmentNumber.text = _vo.currentNumber + "/" + _vo.demandNumber;
            lblFragmentNumber.color = enabledColor;
        }
        else {
            string currentS = "[c4b596]" + _vo.currentNumber.ToString() + "[-]";
            string demandS = "[f0c067]" + "/" + _vo.demandNumber.ToString() + "[-]"; // 需求数量
            lblFragmentNumber.color = Color.white;
            lblFragmentNumber.text = currentS + demandS;
        }
    }

    public void OnCompositeClick() {
        if ((null != hdlCompositeClick) && (null != _vo)) {
            hdlCompositeClick(_vo);
        }
    }

    public void OnFragmentClick() {
        if ((null != hdlFragmentClick) && (null != _vo)) {
            hdlFragmentClick(_vo);
        }
    }

    /// <summary>
    /// 数据结构
    /// </summary>
    public class CompositeVO {
        /// <summary>
        /// 武将是否可合成
        /// </summary>
        public bool canComposite;
        /// <summary>
        /// 碎片数量是否足够
        /// </summary>
        public bool enoughFragmentNumber;
        /// <summary>
        /// 武将是否已经存在
        /// </summary>
        public bool generalAlreadyExist;
        /// <summary>
        /// 碎片信息
        /// </summary>
        public general_fragment_state fragmentGDS;
        /// <summary>
        /// 武将信息
        /// </summary>
        public general_stats generalGDS;
        /// <summary>
        /// 当前碎片数量
        /// </summary>
        public int currentNumber;
        /// <summary>
        /// 需求数量
        /// </summary>
        public int demandNumber;
    }
}
