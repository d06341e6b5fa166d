/*
 * One toggle row in a list of render-type switches. SetData shows a type's label and its current
 * on/off state. When the toggle is clicked, OnClicked reports the requested new state to the
 * handler given in Init, and that handler makes the change and any refresh.
 */
using UnityEngine;
using System;

public class PerformanceItem : MonoBehaviour
{
    public UIToggle toggle;
    public UILabel lblDes;

    private Action<RenderType, bool> mOnClickedHdl;

    private RenderType mType;
    private bool mIsOpen;

    public void Init(Action<RenderType, bool> onItemClickHdl)
    {
        mOnClickedHdl = onItemClickHdl;
    }

    public void SetData(RenderType type, bool isOpen)
    {
        mType = type;
        mIsOpen = isOpen;

        lblDes.text = GetDesc(type);
        toggle.value = mIsOpen;
    }

    public void OnClicked()
    {
        // Clicks that leave the toggle matching the state last given to SetData are ignored.
        // mIsOpen is not updated here; it changes only when the handler leads to a new SetData
        // call.
        if (mIsOpen == toggle.value)
            return;

        if (mOnClickedHdl != null)
        {
            mOnClickedHdl(mType, !mIsOpen);
        }
    }

    private string GetDesc(RenderType type)
    {
        // Types without a case get an empty label.
        var result = string.Empty;
        switch (type)
        {
            case RenderType.AllianceTerritory:
                result = "联盟领地";
                break;
            case RenderType.City:
                result = "玩家城市";
                break;
            case RenderType.MapBg:
                result = "地图背景";
                break;
            case RenderType.MapElitePve:
                result = "精英魔灵";
                break;
            case RenderType.MapPve:
                result = "魔灵";
                break;
            case RenderType.Resource:
                result = "资源点";
                break;
            case RenderType.AllianceBuilding:
                result = "联盟建筑物";
                break;                
            case RenderType.Treasure:
                result = "宝藏";
                break;
            case RenderType.Stronghold:
                result = "要塞";
                break;
            case RenderType.AllianceBoss:
                result = "联盟Boss";
                break;
            case RenderType.SuperResource:
                result = "超级矿";
                break;
        }
        return result;
    }
}
