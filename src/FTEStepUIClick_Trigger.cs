/*
 * Guides a click on a UI object that carries a named FTETrigger. Exec blocks all input and polls
 * each frame until the mask can find the trigger. It then lowers the mask and focuses the trigger
 * every frame until OnEvent sets recvClicked. In blocking mode, only an OnClick on the matching
 * trigger ends the step, and blockCallback receives true. In non-blocking mode, any OnClick ends
 * the step, and callback learns whether the matching trigger was hit. An interrupted UI event ends
 * the step early with the mask back on.
 */
using System.Collections;
using UnityEngine;

//引导点击UI物件的步骤
public class FTEStepUIClick_Trigger : FTEStepBase
{
    string triggerName;
    bool recvClicked = false;

    System.Action<bool> callback;
    System.Action<bool> blockCallback;

    /// <summary>
    /// Also passed to FocusTrigger each frame, so this one flag decides both how the mask treats
    /// clicks and which clicks OnEvent accepts.
    /// </summary>
    bool isBlock = true;

    /// <summary>
    /// 引导点击UI物件的步骤
    /// </summary>
    /// <param name="triggerName">要触发点击事件的UI物件的名字</param>
    /// <param name="isBlock">是否截获点击</param>
    /// <param name="callback">点击后执行的回调，参数：点击到的是不是那个trigger</param>
    /// <param name="blockcallback">点击后截获，执行的回调，只可以点击截获到的物件。</param>
    public FTEStepUIClick_Trigger(string triggerName, bool isBlock = true, System.Action<bool> callback = null, System.Action<bool> blockcallback = null)
    {
        this.triggerName = triggerName;
        this.isBlock = isBlock;
        this.callback = callback;
        this.blockCallback = blockcallback;
    }

    public override void OnEvent(EventId eventId, object param)
    {
        if (eventId == EventId.NGUIEvent)
        {
            GUIMgr.NGUIEvent nguiEvent = param as GUIMgr.NGUIEvent;
            if (nguiEvent.go != null && nguiEvent.funcName == "OnClick")
            {
                if (!isBlock)
                {
                    recvClicked = true;
                    if (callback != null)
                    {
                        FTETrigger clickedTrigger = nguiEvent.go.GetComponent<FTETrigger>();
                        // The argument is true only when the clicked object has an FTETrigger with
                        // this exact name. A click on any other object still ends the step.
                        callback(clickedTrigger != null && clickedTrigger.triggerName == triggerName);
                    }
                }
                else
                {
                    FTETrigger clickedTrigger = nguiEvent.go.GetComponent<FTETrigger>();
                    if (clickedTrigger != null && clickedTrigger.triggerName == triggerName)
                    {
                        recvClicked = true;
                        if (blockCallback != null)
                        {
                            // Always receives true, because it runs only after the name has
                            // matched.
                            blockCallback(true);
                        }
                    }
                }
            }
        }
    }

    public override IEnumerator Exec()
    {
        SingleInstanceComponent<FTEMask>.Get().BlockAll();
        FTETrigger trigger = null;
        while (trigger == null)
        {
            trigger = SingleInstanceComponent<FTEMask>.Get().GetTrigger(triggerName);
            // Checked even on the frame the trigger is found, so an interrupt on that frame still
            // ends the step.
            if (SingleInstanceComponent<FTEMask>.Get() && SingleInstanceComponent<FTEMask>.Get().interruptUIEvent)
            {
                SingleInstanceComponent<FTEMask>.Get().interruptUIEvent = false;
                SingleInstanceComponent<FTEMask>.Get().SetMask(true);
                yield break;
            }
            yield return null;
        }
        SingleInstanceComponent<FTEMask>.Get().SetMask(false);
        while (!recvClicked)
        {
            SingleInstanceComponent<FTEMask>.Get().FocusTrigger(trigger, isBlock);
            yield return null;
        }
        // Clears the focus and restores the full mask, so input stays blocked until the next step
        // sets its own focus.
        SingleInstanceComponent<FTEMask>.Get().FocusTrigger(null, true);
        SingleInstanceComponent<FTEMask>.Get().SetMask(true);
    }
}
