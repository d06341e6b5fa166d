/*
 * Plays a tutorial drag demonstration: a general head built from the source trigger's GeneralItem
 * appears over that trigger inside the mask, and the mask's drag hand pulses once like a press.
 * The head then tweens to the destination trigger with the hand following it. Exec waits on
 * isAinimEnd while the tween callbacks run: dropStart fires when the move begins, and OnEndAnim
 * passes both trigger objects to dropEnd before hiding the hand and destroying the head.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FTEPlayDropGeneralAnim : FTEStepBase
{
    private Action dropStart;
    private Action<GameObject,GameObject> dropEnd;
    private GameObject dropObj;
    private Transform dragHand;
    private string dropName = string.Empty;
    private string disName = string.Empty;
    /// <summary>
    /// Stays true while no move is running; Exec sets it false before the tween and polls it each
    /// frame until OnEndAnim sets it back.
    /// </summary>
    private bool isAinimEnd = true;
    public int step_logId = -1;

    public FTEPlayDropGeneralAnim(string srcName,string disName, Action dropStart, Action<GameObject,GameObject> dropEnd)
    {
        this.dropName = srcName;
        this.disName = disName;
        this.dropStart = dropStart;
        this.dropEnd = dropEnd;
    }

    public override IEnumerator Exec()
    {
        // Without a mask the step ends at once and fires no callbacks.
        if (SingleInstanceComponent<FTEMask>.Get() == null)
        {
            yield break;
        }
        if (string.IsNullOrEmpty(this.dropName) || string.IsNullOrEmpty(this.disName))
        {
            yield break;
        }

        FTETrigger startTriger = SingleInstanceComponent<FTEMask>.Get().GetTrigger(this.dropName);
        FTETrigger endTriger = SingleInstanceComponent<FTEMask>.Get().GetTrigger(this.disName);
        GameObject startObj = startTriger.gameObject;

        if (dropObj == null)
        {
            Transform starTran = startObj.transform;
            dropObj = GameObject.Instantiate(App.ResMgr.LoadSync<GameObject>("GeneralHead")) as GameObject;
            GeneralHead head = dropObj.GetComponent<GeneralHead>();
            if (head != null)
            {
                GeneralItem item = startTriger.gameObject.GetComponent<GeneralItem>();
                if (item != null)
                {
                    head.SetData(item.GeneralName,true);
                }
            }
            Transform dropTran = dropObj.transform;
            dropTran.parent = SingleInstanceComponent<FTEMask>.Get().transform;
            dropTran.localScale = starTran.localScale;

            // The source trigger's screen center is converted through the GUI camera to world
            // space and then into the mask's local space, which is where the head is parented.
            Vector2 centerPos = startTriger.GetScreenRect().center;
            Vector3 mWordPos = App.GUIMgr.currentCamera.cachedCamera.ScreenToWorldPoint(centerPos);
            dropTran.localPosition = SingleInstanceComponent<FTEMask>.Get().transform.InverseTransformPoint(mWordPos);
            dropObj.SetActive(false);
        }

        dragHand = SingleInstanceComponent<FTEMask>.Get().texDragHand;
        dragHand.gameObject.SetActive(true);       

        Vector2 disCenter = endTriger.GetScreenRect().center;
        Vector3 worlPos = App.GUIMgr.currentCamera.cachedCamera.ScreenToWorldPoint(disCenter);
        Vector3 disLocalPos = SingleInstanceComponent<FTEMask>.Get().transform.InverseTransformPoint(worlPos);

        GoTweenConfig conf = new GoTweenConfig().localPosition(disLocalPos,false);
        conf.onBegin(OnStartAnim);
        conf.onComplete(OnEndAnim);
        this.isAinimEnd = false;

        // The hand starts 60 units right of and 5 below the head. The press grows it to 1.4x in
        // 0.12 s and back to 1 in 0.16 s, and each wait is slightly longer than its tween before
        // the kill.
        dragHand.localPosition = this.dropObj.transform.localPosition + new Vector3(60,-5,0);
        dragHand.localScale = Vector3.one;
        Go.to(dragHand,0.12f,new GoTweenConfig().scale(1.4f));
        yield return new WaitForSeconds(0.13f);
        Go.killAllTweensWithTarget(dragHand);
        Go.to(dragHand, 0.16f, new GoTweenConfig().scale(1));
        yield return new WaitForSeconds(0.18f);
        Go.killAllTweensWithTarget(dragHand);

        dropObj.SetActive(true);
        // The update callback is registered only now, so the hand follows the head during the 1.8
        // s move and not during the press.
        conf.onUpdate(DoUpdate);
        Go.to(dropObj.transform, 1.8f, conf);
        while (!this.isAinimEnd)
        {
            yield return null;
        }
    }

    /// <summary>
    /// dropStart is cleared after its first call, so it fires at most once per instance.
    /// </summary>
    void OnStartAnim(object param)
    {
        if (this.dropStart != null)
        {
            this.dropStart.Invoke();
            this.dropStart = null;
        }
    }

    void OnEndAnim(object param)
    {
        this.isAinimEnd = true;
        if (this.dropEnd != null)
        {
            // The triggers are looked up again by name instead of being kept from Exec, and
            // dropEnd receives them as source, then destination.
            FTETrigger t1 = SingleInstanceComponent<FTEMask>.Get().GetTrigger(dropName);
            FTETrigger t2 = SingleInstanceComponent<FTEMask>.Get().GetTrigger(disName);
            this.dropEnd.Invoke(t1.gameObject,t2.gameObject);
            this.dropEnd = null;
        }
        if (this.dropObj != null)
        {
            Go.killAllTweensWithTarget(dropObj.transform);
            Go.killAllTweensWithTarget(SingleInstanceComponent<FTEMask>.Get().texDragHand);
            SingleInstanceComponent<FTEMask>.Get().texDragHand.gameObject.SetActive(false);
            GameObject.Destroy(dropObj);
        }
    }

    void DoUpdate(object param)
    {
        if (dragHand != null && dropObj != null)
        {
            Vector3 pos = dropObj.transform.localPosition;
            // The hand follows 60 units right of the head at the head's exact height, not the
            // 5-unit drop used before the move.
            dragHand.localPosition = new Vector3(pos.x + 60,pos.y,0);
        }
    }
}
