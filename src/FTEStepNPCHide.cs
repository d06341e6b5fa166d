/*
 * Hides the NPC at the given position, setting NPCActionFinish as the awaited event before the
 * hide starts, and then waits for it.
 */
using System.Collections;

public class FTEStepNPCHide : FTEStepBase
{
    private FTEMask.Position position;

    public FTEStepNPCHide(FTEMask.Position position)
    {
        this.position = position;
    }

    public override IEnumerator Exec()
    {
        SetWaitEventId(EventId.NPCActionFinish);

        SingleInstanceComponent<FTEMask>.Get().NPCHide(position);
        
        yield return WaitEventId();
    }
}
