// Stand-in for NGUI's EventDelegate: a callback kept in a widget's list and run when the widget fires.
using System.Collections.Generic;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;

    // The form a prefab's widget holds: the method of that name taking no arguments, on the first component of
    // the target's object that has one.
    public UnityEngine.MonoBehaviour target;
    public string methodName;

    EventDelegate() { }

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    internal bool Execute()
    {
        if (mCallback == null && target != null)
        {
            foreach (UnityEngine.MonoBehaviour mb in target.GetComponents<UnityEngine.MonoBehaviour>())
            {
                System.Reflection.MethodInfo m = mb.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
                if (m != null) { m.Invoke(mb, null); return true; }
            }
        }
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    internal static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        // A copy, so a callback may add or remove delegates while the list runs.
        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null) del.Execute();
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        foreach (EventDelegate del in list)
        {
            if (del != null && del.mCallback == callback) return del;
        }
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }
}
