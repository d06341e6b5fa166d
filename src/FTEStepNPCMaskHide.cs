/*
 * Hides the NPC mask and ends the step only after NPCActionFinish arrives.
 */
using System.Collections;

public class FTEStepNPCMaskHide : FTEStepBase
{
    public FTEStepNPCMaskHide()
    {
    }
    public override IEnumerator Exec()
    {
        SetWaitEventId(EventId.NPCActionFinish);
        SingleInstanceComponent<FTEMask>.Get().NPCMaskHide();

        yield return WaitEventId();
    }

}
