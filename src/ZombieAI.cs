/*
 * Moves one pooled zombie actor along a path of nodes, interpolating between randomized points
 * near each pair of consecutive nodes and choosing the running, attack or death animation. The
 * owner calls Init to claim the instance, then calls Tick every frame while is_available is false.
 * Passing a hit node starts draining life_time. Once life_time falls below zero, the death
 * callbacks fire once each, and after a short delay Dispose returns the actor to the pool and
 * frees the instance for reuse.
 */
using UnityEngine;
using System;

public class ZombieAI
{
    public Action<int> CallbackDieStart;

    public Action<ZombieActor> CallbackDieEnd;

    public Action<int> CallbackHitStart;

    private ZombieActor actor;

    private ZombiePath path;

    private int current_index;

    private float t;

    private Vector3 start;

    private Vector3 end;

    private float distance;

    /// <summary>
    /// Heading in the horizontal plane, in radians measured from +x, passed to every animation
    /// call.
    /// </summary>
    private float arc;

    private float life_time;

    private float death_time;

    private float speed;

    public bool has_arrived { get; private set; }

    public bool is_under_attack { get; private set; }

    public bool is_available { get; private set; }

    public ZombieAI()
    {
        is_available = true;
    }

    /// <summary>
    /// Claims the instance: is_available becomes false, the actor's own die hooks are pointed at
    /// this AI, and UpdateData(0) sets the first segment. The owner assigns the public Callback
    /// fields after this call.
    /// </summary>
    public void Init(ZombieActor actor, ZombiePath path, float lifeTime, float speed)
    {
        is_available = false;
        this.actor = actor;
        actor.CallbackDieStart = OnDieStart;
        actor.CallbackDieEnd = OnDieEnd;
        this.path = path;
        life_time = lifeTime;
        death_time = 0f;
        this.speed = speed;
        t = 0f;
        current_index = 0;
        has_arrived = false;
        is_under_attack = false;
        UpdateData(current_index);
    }

    public void Dispose()
    {
        CallbackHitStart = null;
        CallbackDieStart = null;
        CallbackDieEnd = null;
        App.GameObjectPool.RecycleGo(actor.name, actor.gameObject);
        is_available = true;
    }

    /// <summary>
    /// Advances t by the fraction of the segment covered this frame. For example, speed 2, distance
    /// 4 and deltaTime 0.5 add 0.25. life_time only drains after a hit node has been passed.
    /// </summary>
    public void Tick(float deltaTime)
    {
        if (is_under_attack)
        {
            life_time -= deltaTime;
        }
        t += deltaTime * speed / distance;
        if (t >= 1f)
        {
            if (current_index < path.node_list.Length - 1)
            {
                t = 0f;
                current_index += 1;
                UpdateData(current_index);
                UpdateEffect();
            }
            else
            {
                has_arrived = true;
            }
        }
        // After life_time goes negative, OnDieStart plays its effects only the first time, because
        // it clears its callback. death_time then counts up, and OnDieEnd disposes the AI once
        // 0.85 seconds have accumulated.
        if (life_time < 0f)
        {
            death_time += Time.deltaTime;
            OnDieStart();
            if (death_time >= 0.85f)
            {
                OnDieEnd();
            }
        }
        else if (current_index < path.node_list.Length - 1)
        {
            actor.transform.position = start + (end - start) * t + ZombieConst.kPositionOffset;
            actor.PlayAnimation(ZombieActor.AnimationType.running, arc);
        }
        else if (has_arrived)
        {
            actor.PlayAnimation(ZombieActor.AnimationType.attack, arc);
        }
    }

    private void OnDieStart()
    {
        if (CallbackDieStart != null)
        {
            actor.PlayAnimation(ZombieActor.AnimationType.dead, arc);
            actor.PlayHitEffect(false);
            actor.PlayDeathEffect();
            CallbackDieStart(path.gun_index);
            CallbackDieStart = null;
        }
    }

    private void OnDieEnd()
    {
        if (CallbackDieEnd != null)
        {
            CallbackDieEnd(actor);
            CallbackDieEnd = null;
            Dispose();
        }
    }

    /// <summary>
    /// Reuses the previous end as the new start so that segments join. At the last index, end is
    /// left unchanged, so distance becomes zero.
    /// </summary>
    private void UpdateData(int index)
    {
        if (index == 0)
        {
            start = GetRandomPos(path.node_list[0].transform.position, 0);
        }
        else
        {
            start = end;
        }
        if (index != (path.node_list.Length - 1))
        {
            end = GetRandomPos(path.node_list[current_index + 1].transform.position, current_index + 1);
        }
        distance = (end - start).magnitude;
        Vector3 arcVec = end - start;
        arcVec.y = 0f;
        float dot = Vector3.Dot(arcVec.normalized, Vector3.right);
        // Gives an angle from +x in 0..2π. Direction (0,0,1) gives Acos(0)=π/2. Direction (0,0,-1)
        // has z not above zero, so it gives 2π−π/2=3π/2.
        arc = arcVec.z > 0 ? Mathf.Acos(dot) : (2f * Mathf.PI - Mathf.Acos(dot));
    }

    private void UpdateEffect()
    {
        ZombieNode node = path.node_list[current_index];
        if (node.is_hit_node)
        {
            is_under_attack = true;
            CallbackHitStart(path.gun_index);
            actor.PlayHitEffect(true);
        }
    }

    /// <summary>
    /// At the final node, points are spread along WALL_DIR, up to 0.2 on either side; for example,
    /// value 0.25 yields center + 0.1·WALL_DIR. Other nodes use a horizontal disk of radius 0.2.
    /// </summary>
    private Vector3 GetRandomPos(Vector3 center, int index)
    {
        if (index == (path.node_list.Length - 1))
        {
            Vector3 vec1 = center - ZombieConst.WALL_DIR * 0.2f;
            Vector3 vec2 = center + ZombieConst.WALL_DIR * 0.2f;
            float value = UnityEngine.Random.value;
            return vec1 * value + vec2 * (1f - value);
        }
        Vector2 offset = UnityEngine.Random.insideUnitCircle * 0.2f;
        return center + new Vector3(offset.x, 0f, offset.y);
    }
}
