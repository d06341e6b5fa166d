/*
 * Forwards an animation event to an optional callback, passing along this component's game object.
 */
using UnityEngine;

public class AnimEventHook : MonoBehaviour {

    public delegate void AnimFinishCallback(GameObject self);

    public AnimFinishCallback callback;

    public void OnAnimEvent()
    {
        if(callback != null)
        {
            callback(this.gameObject);
        }
    }
}
