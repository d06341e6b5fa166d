/*
 * Renders one fragment cell of the pooled fragment grid: its icon clipped to a shared polygon, a
 * quality-coloured frame, a count, a notify badge and, for higher qualities, a tinted effect. Init
 * runs once after instantiation, and SetData runs on every bind. Cells are reused, so SetData
 * overwrites every visual, and the effect object is created once and then shown or hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;

public class EquipmentFragmentItem : MonoBehaviour 
{
    public PolygonSprite spriteFragIcon;
    public UISprite spriteFragFrame;
    public UISprite spriteFragmentSelected;
    public UISprite spriteNew;
    public UISprite spriteNotify;
    public UILabel labelCount;

    public GameObject effect_template;

    private GameObject obj_quality_effect;

    /// <summary>
    /// Shared outline for every icon: a unit square with two opposite corners cut at 0.292, giving
    /// six points.
    /// </summary>
    private static List<Vector2> polys;
    static EquipmentFragmentItem()
    {
        List<Vector2> vs = new List<Vector2>();
        vs.Add(new Vector2(1, 0.0f));
        vs.Add(new Vector2(0.292f, 0.0f));
        vs.Add(new Vector2(0.0f, 0.292f));
        vs.Add(new Vector2(0, 1.0f));
        vs.Add(new Vector2(0.708f, 1.0f));
        vs.Add(new Vector2(1, 0.708f));
        polys = vs;
    }

    [HideInInspector] public EquipmentFragment Fragment;

    UIToggle toggle;
    bool isNew;
    bool hasNotify;

    /// <summary>
    /// Must run before IsHighlighted is used, since the toggle is fetched here.
    /// </summary>
    public void Init()
    {
        toggle = GetComponent<UIToggle>();
        spriteFragIcon.ClearAndAddPolygon(polys);
    }

    /// <summary>
    /// Looks up quality and slot by fragment name. The notify badge shows when the owned quantity
    /// reaches the compose cost; for example, 12 owned with a cost of 10 shows it.
    /// </summary>
    public void SetData(EquipmentFragment fragment)
    {
        Fragment = fragment;
        EquipmentProxy proxy = App.ProxyMgr.EquipmentProxy;
        int quality = proxy.GetFragmentQuality(fragment.name);
        int position = proxy.GetFragmentPosition(fragment.name);
        spriteFragIcon.spriteName = EquipmentProxy.GetEquipmentFragmentIconName((EquipmentPostion)position);
        spriteFragFrame.color = Utils.getQualityColor(quality);
        labelCount.text = "×" + fragment.quantity.ToString();
        SetEffectData(quality);

        HasNotify = Fragment.quantity >= proxy.GetFragmentComposeCount(Fragment.name);
    }

    /// <summary>
    /// Only drops the fragment reference; the visuals keep their last state until the next SetData.
    /// </summary>
    public void Dispose()
    {
        Fragment = null;
    }

    /// <summary>
    /// The highlight state lives entirely in the attached UIToggle.
    /// </summary>
    public bool IsHighlighted
    {
        set
        {
            toggle.value = value;
        }
        get
        {
            return toggle.value;
        }
    }

    public bool IsNew
    {
        set
        {
            isNew = value;
            spriteNew.gameObject.SetActive(isNew);
        }
        get
        {
            return isNew;
        }
    }

    public bool HasNotify
    {
        set
        {
            hasNotify = value;
            spriteNotify.gameObject.SetActive(hasNotify);
        }
        get
        {
            return hasNotify;
        }
    }

    /// <summary>
    /// At quality 3 or above, the effect is created once, placed at a fixed offset, and every
    /// vertex of each child mesh is tinted with the quality colour. Reading MeshFilter.mesh gives
    /// each filter its own mesh instance. Below 3, an existing effect is only hidden.
    /// </summary>
    void SetEffectData(int quality)
    {
        if (quality >= 3)
        {
            if (!obj_quality_effect)
            {
                obj_quality_effect = Object.Instantiate(effect_template) as GameObject;
                Utils.AddChild(gameObject, obj_quality_effect, true, true);
                obj_quality_effect.transform.localScale = Vector3.one;
                obj_quality_effect.transform.localPosition = new Vector3(85.0f, -86.0f, 0.0f);
            }
            Utils.SetActive(obj_quality_effect, true);
            MeshFilter[] mfs = obj_quality_effect.transform.GetComponentsInChildren<MeshFilter>();
            for (int i = 0; i < mfs.Length; ++i)
            {
                Mesh mesh = mfs[i].mesh;
                List<Color> colors = new List<Color>();
                for (int j = 0; j < mesh.vertexCount; ++j)
                {
                    colors.Add(Utils.getQualityColor(quality));
                }
                mesh.colors = colors.ToArray();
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
}
