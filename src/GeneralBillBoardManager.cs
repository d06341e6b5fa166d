using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The generals' heads over the squads of a battle (BattleUIView): one head per squad that has a
/// general, placed at the squad's screen position and coloured by its side, kept in step with
/// BattleUIProxy; under each head a troop-relation line shows while its troop has the upper hand
/// over the troop it attacks (SquadDisplayVO.hasTroopBuff).
/// </summary>
public class GeneralBillBoardManager
{
    private GameObject headPrefab;
    private UISprite linePrefab;
    private GameObject parent;
    private Dictionary<int, GeneralHeadInUI> heads = new Dictionary<int, GeneralHeadInUI>();
    private Dictionary<int, UISprite> lines = new Dictionary<int, UISprite>();

    public void Init(BattleUIProxy vo, GameObject headPrefab, UISprite linePrefab, GameObject parent)
    {
        Destroy();
        this.headPrefab = headPrefab;
        this.linePrefab = linePrefab;
        this.parent = parent;
        UpdateGeneralHeads(vo);
    }

    public void UpdateGeneralHeads(BattleUIProxy vo)
    {
        // Heads of squads that are gone.
        List<int> gone = new List<int>();
        foreach (int id in heads.Keys)
        {
            if (!vo.squadsInfo.ContainsKey(id))
            {
                gone.Add(id);
            }
        }
        foreach (int id in gone)
        {
            Remove(id);
        }

        foreach (KeyValuePair<int, SquadDisplayVO> pair in vo.squadsInfo)
        {
            SquadDisplayVO squad = pair.Value;
            if (string.IsNullOrEmpty(squad.generalName))
            {
                continue;
            }
            GeneralHeadInUI head;
            if (!heads.TryGetValue(pair.Key, out head))
            {
                head = NGUITools.AddChild(parent, headPrefab).GetComponent<GeneralHeadInUI>();
                head.Init(squad, squad.isAttacker ? vo.colorAttacker : vo.colorDefender);
                heads.Add(pair.Key, head);
                if (linePrefab != null)
                {
                    lines.Add(pair.Key, NGUITools.AddChild(parent, linePrefab.gameObject).GetComponent<UISprite>());
                }
            }
            else
            {
                head.SetData(squad);
            }

            Vector3 pos = GetUIPos(squad.screenPos);
            head.transform.position = pos;
            UISprite line;
            if (lines.TryGetValue(pair.Key, out line))
            {
                line.transform.position = pos;
                Utils.SetActive(line.gameObject, squad.hasTroopBuff);
            }
        }
    }

    public void Destroy()
    {
        foreach (int id in new List<int>(heads.Keys))
        {
            Remove(id);
        }
    }

    private void Remove(int id)
    {
        GeneralHeadInUI head;
        if (heads.TryGetValue(id, out head))
        {
            if (head != null)
            {
                Object.Destroy(head.gameObject);
            }
            heads.Remove(id);
        }
        UISprite line;
        if (lines.TryGetValue(id, out line))
        {
            if (line != null)
            {
                Object.Destroy(line.gameObject);
            }
            lines.Remove(id);
        }
    }

    private Vector3 GetUIPos(Vector2 pos)
    {
        return App.GUIMgr.currentCamera.cachedCamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y));
    }
}
