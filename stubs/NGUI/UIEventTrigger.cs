// Stand-in for NGUI's UIEventTrigger: a widget's press and release run the delegates its prefab lists.
using System.Collections.Generic;

public class UIEventTrigger : UnityEngine.MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();

    void OnPress(bool pressed)
    {
        EventDelegate.Execute(pressed ? onPress : onRelease);
    }
}
