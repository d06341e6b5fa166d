/*
 * Shows an alliance gift's icon and a frame tinted by quality, and adds a tinted effect for
 * quality 3 and above. A click posts the gift config to Lua as "showAllianceGiftInfo" when
 * ShowItemInfo is on.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllianceGift : MonoBehaviour
{
    public LoadTexture texIcon;
    public UISprite frame;
    public GameObject effect_template;

    private GameObject obj_quality_effect;
    private GDSKit.alliance_gift giftCfg;
    private bool _showItemInfo = true;
    public void SetData(string giftId)
    {
        // Looks up the config by id and passes it to the config overload, which does all the
        // display work.
        giftCfg = GDSKit.alliance_gift.GetInstance(giftId);
        SetData(giftCfg);
    }

    public void SetData(GDSKit.alliance_gift giftGds)
    {
        giftCfg = giftGds;
        texIcon.spriteName = giftCfg.alliance_gift_icon;
        frame.color = Utils.getQualityColor(giftCfg.alliance_gift_quality);
        SetEffectData(giftCfg.alliance_gift_quality);
    }

    public bool ShowItemInfo
    {
        get { return _showItemInfo; }
        set { _showItemInfo = value; }
    }

    void OnClick()
    {
        // Does nothing before SetData has run, because giftCfg starts out null.
        if (_showItemInfo && giftCfg != null)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("giftConfig", giftCfg);
            App.EventMgr.PostLuaEvent("showAllianceGiftInfo", new object[] { param });
        }
    }

    /// <summary>
    /// At quality 3 or above, the effect is created from the template on first use, parented to
    /// this object with its scale and position reset, shown, and every vertex of every child mesh
    /// is coloured with the quality colour. Below 3, an existing effect is only hidden.
    /// </summary>
    private void SetEffectData(int quality)
    {
        if (quality >= 3)
        {
            if (!obj_quality_effect)
            {
                obj_quality_effect = GameObject.Instantiate(effect_template) as GameObject;
                Utils.AddChild(gameObject, obj_quality_effect);
                obj_quality_effect.transform.localScale = Vector3.one;
                obj_quality_effect.transform.localPosition = Vector3.zero;
            }
            Utils.SetActive(obj_quality_effect, true);
            MeshFilter[] filters = obj_quality_effect.transform.GetComponentsInChildren<MeshFilter>();
            for(int j = 0; j < filters.Length; ++j)
            {
                // MeshFilter.mesh gives this filter its own mesh instance, so recolouring it
                // leaves the template's shared mesh untouched.
                Mesh m = filters[j].mesh;
                List<Color> colorList = new List<Color>();
                for (int i = 0; i < m.vertexCount; ++i)
                {
                    colorList.Add(Utils.getQualityColor(quality));
                }
                m.colors = colorList.ToArray();
            }

        }
        else if (obj_quality_effect)
        {
            Utils.SetActive(obj_quality_effect, false);
        }
    }
}
