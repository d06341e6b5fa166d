/*
 * Runs repeating zombie raids. It preloads pooled zombie and chest objects and a fixed set of
 * ZombieAI slots, then alternates between a waiting countdown and a raid. A raid spawns zombies on
 * randomly chosen paths at random intervals and ticks every busy AI. Per-gun counts of zombies
 * under fire are kept from the AI hit and death callbacks and pushed to the city wall once a
 * second. Dead zombies may drop chests, and a click on a chest collects all of them and requests
 * an idle reward from the server.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using proto_structs;

public class ZombieManager : MonoBehaviour
{
	[Header("Config")]
	public ZombieConfig config;

	[Header("Prefab")]
	public ZombieActor[] zombie_prefab_list;

	public ZombieChest chest_prefab;

	public Transform zombie_root;

	public Transform chest_root;

	[Header("Path")]
	public ZombiePath[] path_list;

	int block_mask;

	ZombieAI[] ai_list;

	ZombieRaidState state;

	List<ZombieChest> chest_list = new List<ZombieChest>();

	float timer;

	float raid_timer;

	int zombie_count;

	int zombie_created_count;

	int zombie_died_count;

	/// <summary>
	/// Per-gun count of zombies currently under fire, indexed by the path's gun_index and sized 5
	/// in InitRaid.
	/// </summary>
	int[] zombie_target_count_list;

	int update_id;

	float zombie_delay;

	int birth_list_size;

	/// <summary>
	/// Path indices, shuffled each raid; only the first birth_list_size entries are used for
	/// spawning.
	/// </summary>
	int[] birth_index_list;

	void Awake()
	{
		state = ZombieRaidState.Wait;
		block_mask = LayerMask.GetMask(new string[] { "UI", "Default" });
		PreloadResources();
		InitAI();
		InitBirth();
	}

	void Start()
	{
		InitRaid();
		// Pushes zombie_target_count_list to the wall every second through UpdateWallGuns; the id
		// is kept so OnDestroy can stop the timer.
		update_id = TimerManager.Instance().RepeatCallFunc(UpdateWallGuns, 1f, 0f);
	}

	void OnDestroy()
	{
		TimerManager.Instance().DestroyTimer(this.update_id);

        for (int i = 0; i < zombie_prefab_list.Length; ++i)
        {
            GameObject go = zombie_prefab_list[i].gameObject;
            App.GameObjectPool.ClearPool(go.name);
        }
        App.GameObjectPool.ClearPool(chest_prefab.name);

        ai_list = null;
        birth_index_list = null;
    }

    void Update()
    {
        // timer starts at zero, so the first frame moves straight into a raid; later waits last
        // refresh_interval.
        if (state == ZombieRaidState.Wait)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                state = ZombieRaidState.Raid;
                raid_timer = UnityEngine.Random.Range(config.birth_delay_min, config.birth_delay_max);
            }
        }
        else if (state == ZombieRaidState.Raid)
        {
            raid_timer -= Time.deltaTime;
            // Spawns one zombie per random delay until zombie_created_count, the number of zombies
            // still to spawn, reaches zero.
            if (zombie_created_count > 0 && raid_timer <= 0f)
            {
                int index = UnityEngine.Random.Range(0, birth_list_size);
                int value = birth_index_list[index];
                ZombiePath path = path_list[value];
                AddZombie(path);
                raid_timer = UnityEngine.Random.Range(config.birth_delay_min, config.birth_delay_max);
                --zombie_created_count;
            }
            if (ai_list != null)
            {
                for (int i = 0; i < ai_list.Length; ++i)
                {
                    ZombieAI ai = ai_list[i];
                    if (!ai.is_available)
                    {
                        ai.Tick(Time.deltaTime);
                    }
                }
            }
            // zombie_died_count rises in OnZombieDieStart, so the raid ends once every zombie of
            // the raid has started dying.
            if (zombie_died_count >= zombie_count)
            {
                state = ZombieRaidState.Wait;
                timer = config.refresh_interval;
                InitRaid();
            }
        }
        // Left-button release outside the UI. Pool instances carry their prefab's name from
        // preloading, and the collider name comparison depends on that.
        if (Input.GetMouseButtonUp(0) && UICamera.hoveredObject == null)
        {
            Ray ray = CityView.Current.CityCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 9999, block_mask))
            {
                if (hit.collider.name == chest_prefab.name)
                    StartCoroutine(PickUpChest());
            }
        }
    }

    /// <summary>
    /// Fills the pool with zombie_count_max copies of each zombie prefab and chest_max_count
    /// chests, each renamed to its prefab name so that pool keys and click checks match.
    /// </summary>
    private void PreloadResources()
    {
        for (int i = 0; i < this.zombie_prefab_list.Length; ++i)
        {
            GameObject undeadPrefab = this.zombie_prefab_list[i].gameObject;
            for (int j = 0; j < this.config.zombie_count_max; j++)
            {
                GameObject nGo = UnityEngine.Object.Instantiate<GameObject>(undeadPrefab);
                nGo.name = undeadPrefab.name;
                App.GameObjectPool.RecycleGo(undeadPrefab.name, nGo);
            }
        }

        for (int i = 0; i < this.config.chest_max_count; ++i)
        {
            GameObject nGo = UnityEngine.Object.Instantiate<GameObject>(this.chest_prefab.gameObject);
            nGo.name = this.chest_prefab.name;
            App.GameObjectPool.RecycleGo(this.chest_prefab.name, nGo);
        }
    }

    private void InitAI()
    {
        ai_list = new ZombieAI[config.zombie_count_max];
        for (int i = 0; i < config.zombie_count_max; ++i)
        {
            ZombieAI ai = new ZombieAI();
            ai_list[i] = ai;
        }
    }

    private void InitBirth()
    {
        birth_index_list = new int[path_list.Length];
        for (int i = 0; i < birth_index_list.Length; ++i)
        {
            birth_index_list[i] = i;
        }
    }

    private void InitRaid()
    {
        // Integer Random.Range excludes its max, so birth_list_size lies in [birth_count_min,
        // birth_count_max−1] and zombie_count stays below zombie_count_max, the number of AI
        // slots.
        birth_list_size = UnityEngine.Random.Range(config.birth_count_min, config.birth_count_max);
        // Swaps each slot with a random one. For example, paths [0,1,2] may become [2,0,1], and
        // with birth_list_size 2 only paths 2 and 0 spawn zombies this raid.
        for (int i = 0; i < birth_index_list.Length; ++i)
        {
            int rand_index = UnityEngine.Random.Range(0, birth_index_list.Length);
            int old_value = birth_index_list[i];
            birth_index_list[i] = birth_index_list[rand_index];
            birth_index_list[rand_index] = old_value;
        }
        zombie_count = UnityEngine.Random.Range(config.zombie_count_min, config.zombie_count_max);
        zombie_created_count = zombie_count;
        zombie_died_count = 0;
        zombie_target_count_list = new int[5];
    }

    /// <summary>
    /// Takes a pooled instance of a random prefab, rolls its life time and speed, and hands it to
    /// the first free AI. The callbacks are set after Init, which does not touch them.
    /// </summary>
    private void AddZombie(ZombiePath path)
    {
        int index = UnityEngine.Random.Range(0, zombie_prefab_list.Length);
        string actorName = zombie_prefab_list[index].name;
        var go = App.GameObjectPool.WithdrawGo(actorName);
        go.transform.SetParent(zombie_root);
        ZombieActor actor = go.GetComponent<ZombieActor>();
        float lifeTime = UnityEngine.Random.Range(config.zombie_life_time_min, config.zombie_life_time_max);
        float speed = UnityEngine.Random.Range(config.zombie_speed_min, config.zombie_speed_max);
        ZombieAI ai = GetAvailableAI();
        ai.Init(actor, path, lifeTime, speed);
        ai.CallbackHitStart = OnZombieHitStart;
        ai.CallbackDieStart = OnZombieDieStart;
        ai.CallbackDieEnd = OnZombieDieEnd;
    }

    private void OnZombieHitStart(int gun_index)
    {
        zombie_target_count_list[gun_index] += 1;
    }

    private void OnZombieDieStart(int gun_index)
    {
        ++zombie_died_count;
        zombie_target_count_list[gun_index] -= 1;
    }

    /// <summary>
    /// Runs before the AI disposes the actor, so the actor's position is still where it died. A
    /// chest appears with chest_possibility chance while fewer than chest_max_count chests exist.
    /// </summary>
    private void OnZombieDieEnd(ZombieActor actor)
    {
        if (chest_list.Count < config.chest_max_count
            && UnityEngine.Random.value < config.chest_possibility)
        {
            GameObject obj = App.GameObjectPool.WithdrawGo(chest_prefab.name);
            obj.transform.SetParent(chest_root);
            obj.transform.position = actor.transform.position;
            ZombieChest chest = obj.GetComponent<ZombieChest>();
            chest.Init();
            chest_list.Add(chest);
        }
    }

    private void UpdateWallGuns(float dt)
    {
        if (CityBuildingWall.cur_instance != null)
        {
            CityBuildingWall.cur_instance.ShowGunFireEffect(zombie_target_count_list);
        }
    }

    /// <summary>
    /// Scans linearly for the first free slot; when all slots are busy, it logs an error and
    /// returns null.
    /// </summary>
    private ZombieAI GetAvailableAI()
    {
        for (int i = 0; i < config.zombie_count_max; ++i)
        {
            ZombieAI ai = ai_list[i];
            if (ai.is_available)
            {
                return ai;
            }
        }
        DebugLogger.LogError("No available zombie ai!", DebuggerType.Common);
        return null;
    }

    #region 领取宝箱

    /// <summary>
    /// Plays the pick-up on every chest, waits one second before returning them to the pool, then
    /// asks the server for the click idle reward.
    /// </summary>
    IEnumerator PickUpChest()
    {
        for (int i = 0; i < chest_list.Count; ++i)
        {
            ZombieChest chest = chest_list[i];
            chest.PickUp();
        }
        yield return new WaitForSeconds(1);
        for (int i = 0; i < chest_list.Count; ++i)
        {
            ZombieChest chest = chest_list[i];
            App.GameObjectPool.RecycleGo(chest_prefab.name, chest.gameObject);
        }
        chest_list.Clear();

        var rq = RequestVO.Create<RqGatherIdleReward>();
        rq.rewardType = IdleRewardType.R_CLICK;
        App.SocketMgr.SendProto(common.RequestId.H_POST_GATHER_PLAYER_IDLE_REWARD, rq.rqData.seqNum, rq);
    }

    #endregion
}
