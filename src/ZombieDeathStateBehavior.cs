/*
 * An animator state behaviour whose enter and exit overrides only forward to the base
 * StateMachineBehaviour methods, adding nothing of their own.
 */
using UnityEngine;

public class ZombieDeathStateBehavior : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateEnter(animator, stateInfo, layerIndex);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
    }
}
