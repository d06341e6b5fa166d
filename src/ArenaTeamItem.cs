/*
 * A clickable squad slot starts locked until SetData unlocks it. On click it either raises itself
 * and reports a zero-based squad number, or shows a locked popup with the required building level.
 * A static Current tracks the raised slot so selecting another lowers it first.
 */
#pragma warning disable 108
using System.Collections.Generic;
using UnityEngine;

public class ArenaTeamItem : MonoBehaviour
{
    /// <summary>
    /// Shared across all instances, so at most one slot is raised at a time.
    /// </summary>
    private static ArenaTeamItem Current;

    public System.Action<int> CallbackSelect;

    public UISprite spriteBackground;
    public UISprite spriteLocked;
    public UISprite spriteIndex;

    private int index;
    private bool isLocked;

    public void Init(int index)
    {
        this.index = index;
        isLocked = true;

        spriteIndex.spriteName = "squad_" + index;
        spriteLocked.gameObject.SetActive(true);

        UIEventListener.Get(gameObject).onClick = OnTeamSelected;
    }

    public void SetData(bool isLocked)
    {
        this.isLocked = isLocked;
        spriteLocked.gameObject.SetActive(isLocked);
    }

    public void Dispose()
    {
        UIEventListener.Get(gameObject).onClick = null;
        Current = null;
    }

    public void OnTeamSelected(GameObject go)
    {
        if (!isLocked)
        {
            if (Current != null)
            {
                Current.Pop(false);
            }

            Pop(true);
            Current = this;
            // Index is one-based, so slot 3 reports 2; CallbackSelect must be set before an
            // unlocked click.
            CallbackSelect(index - 1);
        }
        else
        {
            int lv = App.ProxyMgr.MarchTeamProxy.GetUnlockSquadBuildingLv(index);
            Dictionary<string, object> sender = new Dictionary<string, object> { { "hallofwar_level",lv } };
            App.GUIMgr.OpenConfirmation(DI18n.T("popup.march-team-locked", sender), null);
        }
    }

    private void Pop(bool state)
    {
        // Raising and lowering shift by 10 units each, so calls must alternate to restore the
        // original position.
        float dir = state ? 10f : -10f;
        spriteBackground.transform.localPosition += Vector3.up * dir;
        spriteIndex.transform.localPosition += Vector3.up * dir;
    }
}
