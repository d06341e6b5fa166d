/*
 * Forwards the end of the camp chooser's enter and back animations as events with no payload.
 */
using UnityEngine;

public class ChooseCampAnimationEvent : MonoBehaviour {
    public void OnChooseCampEnterEnd()
    {
        App.EventMgr.Post(EventId.ChooseCampEnterEnd,null);
    }

    public void OnChoooseCampBackEnd()
    {
        App.EventMgr.Post(EventId.ChooseCampBackEnd, null);
    }
}
