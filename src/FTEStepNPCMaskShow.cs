/*
 * Shows the NPC mask, then waits for NPCActionFinish before the step completes.
 */
using System.Collections;

public class FTEStepNPCMaskShow : FTEStepBase
{
    public FTEStepNPCMaskShow()
    {
    }

    public override IEnumerator Exec()
    {
        SetWaitEventId(EventId.NPCActionFinish);

        SingleInstanceComponent<FTEMask>.Get().NPCMaskShow();

        yield return WaitEventId();
    }

}
