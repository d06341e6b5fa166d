/*
 * Shows an NPC at a position and waits for NPCActionFinish. The name passed to the mask comes from
 * GetNpcName, and the last argument is true only for generals.
 */
using System.Collections;

public class FTEStepNPCShow : FTEStepBase
{
    public enum NPCType
    {
        Assistant,
        Host,
        General
    }

    private FTEMask.Position position;
    private NPCType npcType;
    private string spineName;

    public FTEStepNPCShow(FTEMask.Position position, NPCType npcType = NPCType.Assistant, string spineName = "")
    {
        this.npcType = npcType;
        this.position = position;
        this.spineName = spineName;
    }

    public override IEnumerator Exec()
    {
        SetWaitEventId(EventId.NPCActionFinish);
        SingleInstanceComponent<FTEMask>.Get().NPCShow(position, GetNpcName(), this.npcType == NPCType.General);
        yield return WaitEventId();
    }

    /// <summary>
    /// Generals use spineName as given. Host gives "fte_0_" and any other type gives "fte_1_", each
    /// followed by the camp number; for example, Assistant with campInt 2 gives "fte_1_2".
    /// </summary>
    private string GetNpcName()
    {
        if (this.npcType == NPCType.General)
        {
            return this.spineName;
        }
        else if (this.npcType == NPCType.Host)
        {
            return "fte_0_" + FTEUtils.campInt;
        }
        else
        {
            return "fte_1_" + FTEUtils.campInt;
        }
    }
}
