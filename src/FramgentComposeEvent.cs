/*
 * Announces the end of the compose animation as a fragment event with no payload.
 */
using UnityEngine;

public class FramgentComposeEvent : MonoBehaviour {
    void OnComposeAnimateEnd()
    {
        App.EventMgr.Post(EventId.FragmentComposeAnimateEnd, null);
    }
}
