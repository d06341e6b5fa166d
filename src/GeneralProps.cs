/*
 * Shows a general's stats as a vertical list of rows built from a stat-name-to-value dictionary,
 * with optional next-level values. SetData copies its inputs into private dictionaries, then
 * rebuilds the rows or updates existing ones, then fills the tooltip key table. When a growrate
 * entry is present, it is placed first. Pressing a row fades in a tooltip placed beside it, and
 * releasing fades it out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GeneralProps : MonoBehaviour
{
    public GeneralPropItem itemTemplate;
	public GeneralPropItem itemTemplate_dependency;
    public GameObject      content;
    public UILabel         currentLevelTitle;
    public UILabel         nextLevelTitle;
    public UILabel         propNameTitle;

	/// <summary>
	/// Layout in local units: rows start yBeginOffset down and step by itemHeight + yInterval, so
	/// 15, 90, 165 with the defaults.
	/// </summary>
	public int yBeginOffset = 15;
	public int yInterval = 10;
	public int itemHeight = 65;

	Dictionary<string, GeneralPropItem> propItemDict = new Dictionary<string, GeneralPropItem>();
    Dictionary<string, int> _finalInfo = new Dictionary<string, int>();
    Dictionary<string, int> _nextInfo = new Dictionary<string, int>();
	List<string> showUpLine = new List<string>();

    #region Life cycle
    void Start()
    {
        currentLevelTitle.text = DI18n.T("dialog.general.stats.currentlevel");
        nextLevelTitle.text = DI18n.T("dialog.general.stats.nextlevel");
        propNameTitle.text = DI18n.T("Stats");
    }

    void OnDestroy()
    {
        _finalInfo.Clear();
        _finalInfo = null;

		propItemDict.Clear();
		propItemDict = null;
    }
    #endregion

	/// <summary>
	/// Shows the stats at the current maximum level with dstEnhance 50 and dstEvolve 10, with no
	/// next-level column. Unknown names leave the view unchanged.
	/// </summary>
	public void SetFullData(string generalName) {
		int curMaxLevel = App.ProxyMgr.GeneralProxy.MaxGeneralLevel;
		GeneralProxy proxy = App.ProxyMgr.GeneralProxy;
		if (proxy.GeneralFinalInfos.ContainsKey(generalName)) {
			GeneralProxy.GeneralFinalInfo finalInfo = proxy.GeneralFinalInfos[generalName];
			Dictionary<string, int> curFinalInfoDict = finalInfo.CreateCompatibleInfoDict(null, curMaxLevel, dstEnhance: 50, dstEvolve: 10);
			SetData(curFinalInfoDict, null);
		}
	}

	/// <summary>
	/// Input dictionaries are copied, so later changes by the caller do not affect the view.
	/// recreateAll false requires the same keys as the last rebuild.
	/// </summary>
	public void SetData(Dictionary<string, int> finalInfo, Dictionary<string, int> nextLevelInfo, bool recreateAll = true, List<string> showUpLineProp = null)
    {
        _finalInfo.Clear();
        foreach (var pair in finalInfo)
            _finalInfo.Add(pair.Key, pair.Value);
		_nextInfo.Clear();
		if (nextLevelInfo != null) {
			foreach (var pair in nextLevelInfo) {
				_nextInfo.Add(pair.Key, pair.Value);
			}
		}
		showUpLine.Clear();
		if (showUpLineProp != null) {
			showUpLine.AddRange(showUpLineProp);
		}

        if (recreateAll)
            RecreateUI();
        else
            RefreshPropItems();
		InitPropTip();
    }

	Dictionary<string, string> propTipKeyDic = new Dictionary<string,string>();
	/// <summary>
	/// Fills the table once. Only these five stats get tooltip text.
	/// </summary>
	void InitPropTip () {
		if (propTipKeyDic == null) {
			propTipKeyDic = new Dictionary<string, string>();
		}
		if (propTipKeyDic.Count <= 0) {
			propTipKeyDic.Add("attack", "hints.general.attack");
			propTipKeyDic.Add("defense", "hints.general.defense");
			propTipKeyDic.Add("life", "hints.general.hp");
			propTipKeyDic.Add("leadership", "hints.general.leadership");
			propTipKeyDic.Add("growrate", "hints.general.growrate");
		}
	}

    void RecreateUI()
    {
		propItemDict.Clear();
        Utils.DestroyAllChildren(content);

		int offsetY = yBeginOffset;
		int showUpCount = 0;
		// isShowUp holds only when showUpLine is exactly ["growrate"]. Then growrate goes at
		// yBeginOffset with the normal template, the remaining rows start at 100 and use the
		// dependency template, and _finalInfo must contain growrate.
		bool isShowUp = showUpLine.Count == 1 && showUpLine[0] == "growrate";
		// Otherwise an existing growrate row is placed first, and later rows follow at the usual
		// step.
		bool showUpAsResult = !isShowUp && _finalInfo.ContainsKey("growrate");

		if (isShowUp) {
			showUpCount++;
			AddPropItem("growrate", _finalInfo["growrate"], GetNextInfo("growrate"), offsetY, false);
			offsetY = 100;
		}
		if (showUpAsResult) {
			showUpCount++;
			AddPropItem("growrate", _finalInfo["growrate"], GetNextInfo("growrate"), offsetY, isShowUp);
			offsetY += itemHeight + yInterval;
		}


        foreach (var pair in _finalInfo)
        {
			if (isShowUp && pair.Key ==  "growrate") {
				continue;
			}
			if (showUpAsResult && pair.Key.Equals("growrate")) {
				continue;
			}

			showUpCount++;
			AddPropItem(pair.Key, pair.Value, GetNextInfo(pair.Key), offsetY, isShowUp);
			offsetY += itemHeight + yInterval;             
        }

    }

    void RefreshPropItems()
    {
		// Asserts that the rows from the last rebuild match the current keys.
		Utils.Assert(propItemDict.Count == _finalInfo.Count, string.Empty);
        foreach (var pair in _finalInfo)
        {
			Utils.Assert(propItemDict.ContainsKey(pair.Key), string.Empty);
			propItemDict[pair.Key].lblPropValue.text = pair.Value.ToString();
			propItemDict[pair.Key].SetData(pair.Key, pair.Value, GetNextInfo(pair.Key), showUpLine.Contains(pair.Key));
        }
    }

	void AddPropItem(string propName, int propVal, int nextPropVal, int yOffset, bool isDependency)
    {
		var curTemplate = isDependency ? itemTemplate_dependency : itemTemplate;
		var newItem = Instantiate(curTemplate);

		newItem.pressHandler = OnPressTip;
		newItem.SetData(propName, propVal, nextPropVal, showUpLine.Contains(propName));

        Utils.AddChildAndKeepLocal(content, newItem.gameObject);
        var oldPos = curTemplate.transform.localPosition;
        // yOffset is negated so that rows go downward from the template's position.
        newItem.transform.localPosition = new Vector3(oldPos.x, -yOffset, oldPos.z);
        newItem.gameObject.SetActive(true);

		propItemDict.Add(propName, newItem);
    }

	/// <summary>
	/// Returns -1 when no next-level value is known.
	/// </summary>
	int GetNextInfo(string key) {
		if (_nextInfo.ContainsKey(key)) {
			return _nextInfo[key];
		}
		return -1;
	}

	public UIPanel  propTipPnl;
	public UILabel  propTipLb;
	public UISprite propTipBg;
	public Transform tipTran;

	/// <summary>
	/// A stat without a tooltip key keeps the previous tip text. The tip is placed 365 units left
	/// of and 102 units above the pressed row, and it fades to alpha 1 or 0 over 0.4 s after any
	/// running tween is stopped.
	/// </summary>
	void OnPressTip(Transform itemTran, string propName, bool isPressed) {
		if (itemTran == null || string.IsNullOrEmpty(propName)) {
			return;
		}

		if (isPressed) {
			Go.killAllTweensWithTarget(propTipPnl);
			if (propTipKeyDic.ContainsKey(propName)) {
				string tipText = DI18n.T(propTipKeyDic[propName]);
				SetTipText(tipText);
			}

			float propItemHeight = 102.0f;
			float propTipWidth = 365.0f;

			float posY = itemTran.localPosition.y + propItemHeight;
			float posX = itemTran.localPosition.x - propTipWidth;

			tipTran.localPosition = new Vector3(posX, posY, 0.0f);

			Go.to(propTipPnl, 0.4f, new GoTweenConfig().floatProp("alpha", 1.0f));
		} else {
			Go.killAllTweensWithTarget(propTipPnl);
			Go.to(propTipPnl, 0.4f, new GoTweenConfig().floatProp("alpha", 0.0f));
		}
	}

	void SetTipText(string text) {
		if (propTipLb != null) {
			propTipLb.text = text;
			if (propTipBg != null) {
				// The background is 40 units taller than the label, which leaves padding around
				// the text.
				propTipBg.height = propTipLb.height + 40;
			}
		}
	}

}
