/*
 * Plays a tutorial drag demonstration for swapping a squad's general: a general head built from
 * the source trigger's SquadUnit is placed over that trigger inside the mask, and the mask's drag
 * hand pulses once. Head and hand then tween together for one second to the destination trigger.
 * Exec waits on isAinimEnd until OnAnimEnd runs when the head's tween completes; OnAnimEnd calls
 * endCallBack, hides the hand and destroys the head.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FTEPveExchangeGeneral : FTEStepBase
{
    private GameObject dropObj;
    private Action endCallBack;
    private string srcName = string.Empty;
    private string disName = string.Empty;
    private bool isAinimEnd = true;

    public FTEPveExchangeGeneral(string srcTriggerNmae, string disTriggNme, Action animEnd)
    {
        srcName = srcTriggerNmae;
        disName = disTriggNme;
        this.endCallBack = animEnd;
    }

    public override IEnumerator Exec()
    {
        // With no mask there are no triggers, so the step returns without playing anything or
        // calling endCallBack.
        if (SingleInstanceComponent<FTEMask>.Get() == null)
        {
            yield break;
        }
        if (string.IsNullOrEmpty(this.srcName) || string.IsNullOrEmpty(disName))
        {
            yield break;
        }
        FTETrigger srcTrigger = SingleInstanceComponent<FTEMask>.Get().GetTrigger(this.srcName);
        FTETrigger disTrigger = SingleInstanceComponent<FTEMask>.Get().GetTrigger(this.disName);

        // The head is built hidden, at unit scale, and parented to the mask, so its localPosition
        // is in the same space as the converted trigger centers.
        if (dropObj == null)
        {
            dropObj = GameObject.Instantiate(App.ResMgr.LoadSync<GameObject>("GeneralHead")) as GameObject;
            GeneralHead head = dropObj.GetComponent<GeneralHead>();
            if (head != null)
            {
                SquadUnit unit = srcTrigger.gameObject.GetComponent<SquadUnit>();
                if (unit != null)
                {
                    head.SetData(unit.generalName,true);
                }
            }
            Transform dropTran = dropObj.transform;
            dropTran.parent = SingleInstanceComponent<FTEMask>.Get().transform;
            dropTran.localScale = Vector3.one;

            Vector2 centerPos = srcTrigger.GetScreenRect().center;
            Vector3 worldPos = App.GUIMgr.currentCamera.cachedCamera.ScreenToWorldPoint(centerPos);
            dropTran.localPosition = SingleInstanceComponent<FTEMask>.Get().transform.InverseTransformPoint(worldPos);
            dropObj.SetActive(false);
        }       

        Vector2 disCenter = disTrigger.GetScreenRect().center;
        Vector3 worlPos = App.GUIMgr.currentCamera.cachedCamera.ScreenToWorldPoint(disCenter);
        Vector3 disLocalPos = SingleInstanceComponent<FTEMask>.Get().transform.InverseTransformPoint(worlPos);

        GoTweenConfig conf = new GoTweenConfig().localPosition(disLocalPos,false);
        conf.onComplete(OnAnimEnd);
        this.isAinimEnd = false;

        Transform dragHand = SingleInstanceComponent<FTEMask>.Get().texDragHand;
        dragHand.gameObject.SetActive(true);
        // The offset (35, 30) places the hand beside the head, and the same offset is added to the
        // hand's target, so both stay aligned across the move.
        dragHand.localPosition = this.dropObj.transform.localPosition + new Vector3(35,30,0);
        dragHand.localScale = Vector3.one;
        Go.to(dragHand, 0.12f, new GoTweenConfig().scale(1.4f));
        yield return new WaitForSeconds(0.13f);
        Go.killAllTweensWithTarget(dragHand);
        Go.to(dragHand, 0.16f, new GoTweenConfig().scale(1));
        yield return new WaitForSeconds(0.18f);
        Go.killAllTweensWithTarget(dragHand);

        dropObj.SetActive(true);
        // The hand gets its own tween instead of following through an update callback; both tweens
        // last one second, so they arrive together.
        Go.to(dragHand, 1, new GoTweenConfig().localPosition(disLocalPos + new Vector3(35,30,0)));
        Go.to(dropObj.transform, 1f, conf);
        
        while (!this.isAinimEnd)
        {
            yield return null;
        }
    }

    void OnAnimEnd(object param)
    {       
        // endCallBack runs before isAinimEnd is set, so it executes while Exec is still waiting,
        // and it is not cleared after the call.
        if (this.endCallBack != null)
        {
            this.endCallBack.Invoke();
        }
        this.isAinimEnd = true;
        if (this.dropObj != null)
        {
            Go.killAllTweensWithTarget(dropObj.transform);
            Go.killAllTweensWithTarget(SingleInstanceComponent<FTEMask>.Get().texDragHand);
            SingleInstanceComponent<FTEMask>.Get().texDragHand.gameObject.SetActive(false);
            GameObject.Destroy(dropObj);
        }
    }
}
