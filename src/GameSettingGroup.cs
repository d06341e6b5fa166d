/*
 * Builds a titled group of setting rows: SetData clones the item template once per info, stacks
 * the clones downward, sizes the group to their total height, then a frame later has each item
 * adjust itself against every other item. RefreshGroupData pushes new infos into the existing rows
 * by index.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class GameSettingGroup : MonoBehaviour
{
    public UILabel lblGroupName;
    public GameObject gameSettingItemTemplate;
    public float yStartOffset = -70;

    List<GameSettingItem> _items = new List<GameSettingItem>();

    public void SetData(string groupName, List<GameSettingMgr.GameSettingInfo> infos)
    {
        lblGroupName.text = DI18n.T("dialog.setting." + groupName);

        float d = yStartOffset;
        foreach (var info in infos)
        {
            GameObject go = GameObject.Instantiate(gameSettingItemTemplate) as GameObject;
            go.SetActive(true);

            var anchor = go.GetComponent<GUIAnchor>();
            anchor.Position = new Vector2(0f, d);
            // With yStartOffset -70 and rows 50 high, rows sit at -70 and -120 and d ends at -170,
            // so the group height becomes 170.
            d -= anchor.Height;
            _items.Add(go.GetComponent<GameSettingItem>());
            go.GetComponent<GameSettingItem>().SetData(info, true);
            Utils.AddChildAndReset(gameObject, go, true, true);
        }

        GetComponent<GUIAnchor>().Height = -d;

        App.TaskMgr.Exec(AdjustCo());
    }

    public void RefreshGroupData(List<GameSettingMgr.GameSettingInfo> infos)
    {
        // Rows are matched to infos by position, so any count mismatch skips the whole update.
        if (infos == null || infos.Count != _items.Count)
            return;

        for (int i = 0; i < infos.Count; i++)
        {
            GameSettingItem item = _items[i];
            if (item != null)
            {
                item.SetData(infos[i], false);
            }
        }
    }

    IEnumerator AdjustCo()
    {
        yield return null;

        for (int i = 0; i < _items.Count; i++)
        {
            for (int j = 0; j < _items.Count; j++)
            {
                if (i != j)
                {
                    _items[i].AdjustSelfToBenchmarck(_items[j]);
                }
            }
        }
    }
}
