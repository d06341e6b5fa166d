/*
 * Shows one general as a draggable icon cell with avatar, level badge, frame tinted by quality,
 * stars and, for quality 3 or higher, a tinted effect that is created on first use. The first two
 * SetData overloads draw straight from their arguments. The three-argument overload stores the
 * general, its resolved info and its team slot, then calls RefreshUI, which redraws from that
 * stored state. RefreshGeneral later reuses the stored info and plays a star animation when the
 * evolve count rose. Drag handling labels the first movement of a gesture as either a drag or a
 * scroll and keeps that label until OnDragStopped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using proto_structs;

public class GeneralItem : Draggable
{
    public GameObject content;
    public UISprite sprGeneral;
    public UISprite sprCursorBg;
    public UISprite sprBg;
    public UILabel lv;

    public UISprite sprLevel;
    public UISprite frame;
    public Color[] qualityColor;
	public GameObject newFlag;
    public GameObject objTeamInfo;
    public UISprite sprTeamId;
    public GeneralStars stars;
    public Vector3 lvSlPos;
    public Vector3 lvSlScale;
    public Vector3 lvNoSlPos;
    public GameObject effect_template;
    GameObject obj_quality_effect = null;
    /// <summary>
    /// Read by RefreshUI to decide whether the upgrade hint may appear, so it has to be set before
    /// the SetData call that triggers RefreshUI.
    /// </summary>
    private bool _needUpgradeFlag;
    public bool needUpgradeFlag
    {
        get { return _needUpgradeFlag; }
        set { _needUpgradeFlag = value; }
    }
    public GameObject upgradeHintFlag;

    public General general;
    private GeneralProxy.GeneralFinalInfo _generalInfo;
    /// <summary>
    /// Zero means the general is in no team and hides the team badge; any other value is the squad
    /// number used in the badge sprite name.
    /// </summary>
    private uint m_teamPos;

	public void SetNew(bool isNew)
	{
		newFlag.SetActive(isNew);
	}

    private Vector3 _levelScale = Vector3.one;
    public Vector3 levelScale {
        set {
            _levelScale = value;
            RefreshLevelScale();
        }
    }

    /// <summary>
    /// Bit flags: LevelScale is bit 4 (value 16) and is tested with a bitwise AND, so it can be
    /// combined with Common.
    /// </summary>
    public enum GeneralStyle {
        Common = 1,
        LevelScale = 1 << 4,
    };
    private GeneralStyle _generalStyle = GeneralStyle.Common;
    public GeneralStyle generalStyle {
        get { return _generalStyle; }
        set
        {
            GeneralStyle oldStyle = _generalStyle;
            _generalStyle = value;
            OnScaleChange(oldStyle);
        }
    }

    /// <summary>
    /// Redraws only when the LevelScale bit changed, e.g. Common to Common|LevelScale redraws,
    /// while Common to Common does nothing.
    /// </summary>
    private void OnScaleChange(GeneralStyle oldStyle)
    {
        if ((oldStyle & GeneralStyle.LevelScale) != (_generalStyle & GeneralStyle.LevelScale))
            RefreshLevelScale();
    }

    /// <summary>
    /// With the bit set, the badge moves to lvSlPos and takes lvSlScale and the label shrinks to
    /// 0.8; without it, the badge sits at lvNoSlPos and both use unit scale.
    /// </summary>
    private void RefreshLevelScale()
    {
        bool scale = (_generalStyle & GeneralStyle.LevelScale) != 0;
        this.sprLevel.transform.localPosition = scale ? lvSlPos : lvNoSlPos;
        this.sprLevel.transform.localScale = scale ? lvSlScale : Vector3.one;
        this.lv.transform.localScale = scale ? new Vector3(0.8f, 0.8f, 0.8f) : Vector3.one;
    }

    public String GeneralName
    {
        get { return general.name; }
    }

	/// <summary>
	/// Quality is read from the general_stats table by name, and the frame colour is
	/// qualityColor[quality - 1], so quality has to lie between 1 and qualityColor.Length. This
	/// overload does not touch general, the drag and drop params or the team slot.
	/// </summary>
	public void SetData(General gnr, bool showLevel = false)
    {
        _generalInfo = App.ProxyMgr.GeneralProxy.GetGeneralFinalInfo(gnr.name);
        sprGeneral.spriteName = "gnr_icon_" + _generalInfo.avatar;
		if (showLevel)
		{
            Utils.SetActive(this.sprLevel.gameObject, true);
			lv.text = gnr.level.ToString();
		}
		else
		{
			Utils.SetActive(this.sprLevel.gameObject, false);
		}
		int generalQuality = GDSKit.general_stats.GetInstance(gnr.name).general_quality;
        frame.color = qualityColor[generalQuality - 1];
        stars.SetData(gnr.evolveTimes);
        SetEffectData(generalQuality);
        if (upgradeHintFlag != null)
        {
            upgradeHintFlag.SetActive(false);
        }
    }

    /// <summary>
    /// 不需要服务器返回数据的专用方法
    /// </summary>
    public void SetData(string generalName, int generalLevel, int generalQuality, int evolveTimes,bool need_effect = true)
    {
        // The caller passes level, quality and evolve count directly. The level text is always
        // written, but sprLevel visibility is left as it was. When need_effect is false, any
        // existing effect keeps its current state.
        _generalInfo = App.ProxyMgr.GeneralProxy.GetGeneralFinalInfo(generalName);
        sprGeneral.spriteName = "gnr_icon_" + _generalInfo.avatar;

        lv.text = generalLevel.ToString();
        frame.color = qualityColor[generalQuality - 1];
        stars.SetData(evolveTimes);
        if (need_effect)
        {
            SetEffectData(generalQuality);
        }
        if (upgradeHintFlag != null)
        {
            upgradeHintFlag.SetActive(false);
        }
    }
    
    /// <summary>
    /// The general becomes both the drag payload and the drop payload. The avatar and quality come
    /// from generalInfo, which later RefreshGeneral calls reuse.
    /// </summary>
    public void SetData(General gnr, GeneralProxy.GeneralFinalInfo generalInfo, uint teamPos)
	{
	    this.general = gnr;
	    this.dragParam = gnr;
        this.dropParam = gnr;
        m_teamPos = teamPos;

    	stars.SetData(gnr.evolveTimes);

	    this._generalInfo = generalInfo;
        RefreshUI();
	}

    public void SetShowStars(bool isShow)
    {
        Utils.SetActive(stars.gameObject, isShow);
    }

    /// <summary>
    /// Compares the incoming evolve count with the stored one before overwriting it, so a change
    /// from 2 to 3 plays the add-star animation and 3 to 3 does not. The stored general has to be
    /// set already, because it is dereferenced here.
    /// </summary>
    public void RefreshGeneral(General gnr)
    {
        bool isEvolved = false;
        if (gnr.evolveTimes > this.general.evolveTimes)
        {
            isEvolved = true;
        }
        this.general = gnr;
        RefreshUI(isEvolved);
    }

    private void RefreshUI(bool isEvolved = false)
    {
        stars.SetData(general.evolveTimes);
        if(isEvolved == true)
        {
            stars.OnAddStar();
        }
        sprGeneral.spriteName = "gnr_icon_" + _generalInfo.avatar;		
        lv.text = general.level.ToString();
        // Quality here comes from the stored final info, not from the stats table used by the
        // first overload.
        frame.color = qualityColor[_generalInfo.quality - 1];

        SetEffectData(_generalInfo.quality);

        // For example, teamPos 2 shows sprite "squad_2".
        if (m_teamPos == 0)
        {
            objTeamInfo.gameObject.SetActive(false);
        }
        else
        {
            objTeamInfo.gameObject.SetActive(true);
            sprTeamId.spriteName = "squad_" + m_teamPos;
        }
        if (upgradeHintFlag != null)
        {
            // The hint can show only when the owner enabled needUpgradeFlag and the general has an
            // id; in every other case it is hidden.
            if (general != null && general.id != null && needUpgradeFlag)
            {
                upgradeHintFlag.SetActive(UpgradeHintFunc.IsGeneralUpgradable(general.id));
            }
            else
            {
                upgradeHintFlag.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The effect object is instantiated once per item at a fixed offset and then reused. A quality
    /// below 3 only deactivates it and does not destroy it.
    /// </summary>
    void SetEffectData(int quality)
    {
        if (quality >= 3)
        {
            if (!obj_quality_effect)
            {
                obj_quality_effect = (GameObject)GameObject.Instantiate(effect_template);
                Utils.AddChild(this.gameObject, obj_quality_effect, true, true);
                obj_quality_effect.transform.localScale = Vector3.one;
                obj_quality_effect.transform.localPosition = new Vector3(73, -72, 0);
            }
            Utils.SetActive(obj_quality_effect, true);

            // Set color
            MeshFilter[] mfs = obj_quality_effect.transform.GetComponentsInChildren<MeshFilter>();
            // Tints the effect by giving every vertex of every child mesh the quality colour.
            // Reading MeshFilter.mesh gives this instance its own mesh, so the template is not
            // recoloured.
            for (int i = 0; i < mfs.Length; i++)
            {
                Mesh m = mfs[i].mesh;
                List<Color> l = new List<Color>();
                for (int j = 0; j < m.vertexCount; j++)
                {
                    l.Add(qualityColor[quality-1]);
                }
                m.colors = l.ToArray();
            }
        }
        else
        {
            if (obj_quality_effect)
            {
                Utils.SetActive(obj_quality_effect, false);
            }
        }
    }

    public Action<General> onClickHdl;
    public void OnGeneralClick()
    {
        if (onClickHdl != null)
        {
            onClickHdl(general);
        }
    }
	
	/// <summary>
	/// Turns the item into a drag cursor: the content is shifted by half the collider size, the
	/// collider is turned off so the cursor is not hit by input, and the cursor background replaces
	/// the normal one.
	/// </summary>
	public void ToCursor()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        Vector3 size = box.size;
        content.transform.localPosition = new Vector3(-size.x / 2, size.y / 2);
        box.enabled = false;
        sprBg.gameObject.SetActive(false);
        sprCursorBg.gameObject.SetActive(true);
    }

    public Action onDragBeginHdl;
    public Action onDragEndHdl;

    public float dragFactor = 0.75F;
    private enum DraggedState { None, Scrolling, Dragging };
    private DraggedState _draggedState = DraggedState.None;
    /// <summary>
    /// A gesture counts as a drag when delta.x &gt; dragFactor * |delta.y| / 2. With 0.75 and delta
    /// (10, 20) the threshold is 7.5, so it drags; (5, 20) scrolls. Leftward movement always
    /// scrolls. After classification every further call returns false until OnDragStopped.
    /// </summary>
    public override bool OnDragStarted(Vector2 delta)
    {
        if (_draggedState != DraggedState.None)
            return false;

        if (delta.x > dragFactor * Math.Abs(delta.y) / 2)
        {
            _draggedState = DraggedState.Dragging;
            if (onDragBeginHdl != null) onDragBeginHdl();
            return true;    
        }
        else
        {
            _draggedState = DraggedState.Scrolling;
            return false;
        }
    }

    /// <summary>
    /// Resets the state so the next gesture is classified again, then notifies the owner, which
    /// re-enables scrolling in the grid.
    /// </summary>
    public override void OnDragStopped()
    {
        _draggedState = DraggedState.None;
        if (onDragEndHdl != null) onDragEndHdl();
    }
}
