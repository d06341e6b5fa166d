/*
 * Exposes a troop actor's Animator and body sprite renderers as public fields.
 */
using UnityEngine;

public class TroopActorRoleInfo : MonoBehaviour {

    public Animator animator;
    public SpriteRenderer[] bodyRenders;
}
