/*
 * Shows the assistant NPC with a dialog line and keeps the mask on. Exec polls each frame until
 * OnEvent sees a local job end or a socket request, then hides the NPC.
 */
using System.Collections;

public class FTEStepTrainFinish : FTEStepBase
{
    private bool _eventRecved;
    public FTEStepTrainFinish()
    {

    }

    public override IEnumerator Exec()
    {
        bool npcHide = false;
        SingleInstanceComponent<FTEMask>.Get().SetMask(true);
        SingleInstanceComponent<FTEMask>.Get().NPCShow(FTEMask.Position.LeftBottom, "fte_1_" + FTEUtils.campInt, false);
        SingleInstanceComponent<FTEMask>.Get().NPCSpeak(FTEMask.Position.Left, DI18n.T("fte.dialog.event18"),2);
        while (!_eventRecved)
        {
            yield return null;
        }
        if (!npcHide)
        {
            SingleInstanceComponent<FTEMask>.Get().NPCHide(FTEMask.Position.LeftBottom);
        }
    }

    public override void OnEvent(EventId eventId, object param)
    {
        // Either event sets the flag that Exec polls; base event handling is not called here.
        if (eventId == EventId.FteJobLocalEnd || eventId == EventId.SocketRequest)
        {
            _eventRecved = true;
        }
    }
}
