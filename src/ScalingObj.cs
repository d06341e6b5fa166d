/*
 * While enabled, pulses the object's scale back and forth between from and to forever, restarting
 * at from on each enable.
 */
using UnityEngine;

public class ScalingObj : MonoBehaviour {

    public float duation = 1;

    public Vector3 from = new Vector3(1.2f, 1.2f, 1.2f);

    public Vector3 to = new Vector3(1.5f, 1.5f, 1.5f);

    void OnEnable()
    {
        transform.localScale = from;
        var tween = new GoTweenConfig()
                    .vector3Prop("localScale", to, false);
        tween.loopType = GoLoopType.PingPong;
        // -1 iterations loops without end; the kill in OnDisable stops it, so re-enabling does not
        // stack tweens.
        tween.setIterations(-1);
        Go.to(transform, duation, tween);
    }

    void OnDisable()
    {
        Go.killAllTweensWithTarget(transform);
    }

}
