/*
 * Plays eight-direction zombie animations by turning a radian angle into an orientation, choosing
 * a prebuilt state name and mirroring the sprite for orientations past SOUTH. It also toggles the
 * hit and death effects and forwards die start and end to callbacks, which must be assigned before
 * OnDieStart or OnDieEnd runs.
 */
using UnityEngine;
using System;

public class ZombieActor : MonoBehaviour
{
    public enum AnimationType
    {
        idle,
        dead,
        running,
        attack,
        cheer,

        count,
    }

    protected enum Orientation
    {
        NORTH,
        NORTHWEST,
        WEST,
        SOUTHWEST,
        SOUTH,
        SOUTHEAST,
        EAST,
        NORTHEAST,
    }

    public Action CallbackDieStart;
    public Action CallbackDieEnd;

    public AnimationType Type;
    public float Arc;

    public GameObject hit_effect;
    public GameObject death_effect;

    Animator animator;

    /// <summary>
    /// Rows are AnimationType values below count, and columns are Orientation indices. The static
    /// constructor fills it once.
    /// </summary>
    private static string[,] animation_name_matrix;

    static ZombieActor()
    {
        // Indexed by Orientation. The last three entries repeat the suffixes of SOUTHWEST, WEST
        // and NORTHWEST, so their mirrored orientations reuse those clips.
        var action_names = new string[] {
            "d", "ld", "l", "lt", "t", "lt", "l", "ld",
        };
        int 行动作数 = (int)AnimationType.count;
        animation_name_matrix = new string[行动作数, action_names.Length];
        for(int i = 0; i < 行动作数; i++)
        {
            for(int j = 0; j < action_names.Length; j++)
            {
                // For example, running (2) with WEST (2) gives "running_l".
                animation_name_matrix[i, j] = ((AnimationType)i).ToString() + "_" + action_names[j];
            }
        }
    }

    private void Awake()
    {
        animator = this.GetComponent<Animator>();
    }

    private void OnEnable()
    {
        hit_effect.SetActive(false);
        death_effect.SetActive(false);
    }

    // 弧度的正反向费解。
    public void PlayAnimation(AnimationType type, float arc)
    {
        // Repeating the same type and angle returns before the scale or the Animator is touched.
        if (Type == type && Arc == arc)
            return;
        Orientation OT;
        // Sectors are PI/4 wide and centred on multiples of PI/4, and a boundary value goes to the
        // earlier branch. Any angle up to PI/8 or from 15PI/8 on, negative ones included, gives
        // EAST. PI/2 gives NORTH.
        if (arc >= System.Math.PI * 15/8 || arc <= System.Math.PI / 8)
            OT = Orientation.EAST;
        else if (System.Math.PI / 8 <= arc && arc <= System.Math.PI * 3/8)
            OT = Orientation.NORTHEAST;
        else if (System.Math.PI * 3/8 <= arc && arc <= System.Math.PI * 5/8)
            OT = Orientation.NORTH;
        else if (System.Math.PI * 5/8 <= arc && arc <= System.Math.PI * 7/8)
            OT = Orientation.NORTHWEST;
        else if (System.Math.PI * 7/8 <= arc && arc <= System.Math.PI * 9/8)
            OT = Orientation.WEST;
        else if (System.Math.PI * 9/8 <= arc && arc <= System.Math.PI * 11/8)
            OT = Orientation.SOUTHWEST;
        else if (System.Math.PI * 11/8 <= arc && arc <= System.Math.PI * 13/8)
            OT = Orientation.SOUTH;
        else
            OT = Orientation.SOUTHEAST;

        // EAST (6) is past SOUTH, so the x scale turns negative and the WEST clip plays mirrored.
        bool is_flip_left_right = (OT > Orientation.SOUTH);
        int factor_lr = is_flip_left_right ? -1 : 1;
        Vector3 scale = transform.localScale;
        scale.x = factor_lr * Mathf.Abs(scale.x);
        transform.localScale = scale;

        var name = animation_name_matrix[(int)type, (int)OT];
        animator.Play(name);

        Type = type;
        Arc = arc;
    }

    public void ChangeAnimationSpeed(float speed)
    {
        animator.speed = speed;
    }

    public void PlayHitEffect(bool state)
    {
        Utils.SetActive(hit_effect, state);
    }

    public void PlayDeathEffect()
    {
        Utils.SetActive(death_effect, true);
    }

    public void OnDieStart()
    {
        CallbackDieStart();
    }

    public void OnDieEnd()
    {
        CallbackDieEnd();
    }
}
