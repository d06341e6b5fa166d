/*
 * Runs a scripted zombie scene and a looping random raid, using pooled zombie and chest objects.
 * Awake fills the object pool and builds fixed-size AI and birth-slot arrays. Callers then drive
 * the scene through CreatZombieFte, ChangeStatus, SetWallGunEffect and Clean. Update acts on the
 * current state: in ZombieDie it counts down the scripted zombies' lives, while Wait and Raid
 * alternate, spawning zombies on random paths and ticking their AIs. AI callbacks keep per-gun
 * target counts, which a repeating timer pushes to the city wall. Zombie deaths may drop chests,
 * and tapping a chest collects them all for a reward toaster.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class ZombieManagerFTE : MonoBehaviour
{
    /// <summary>
    /// Supplies the counts, delay ranges and chest chance used below. Awake already reads it, so it
    /// must be set before the object wakes.
    /// </summary>
    [Header("Config")]
    public ZombieConfig config;
    /// <summary>
    /// Each prefab's name is its pool key. Pooled copies are renamed to it, so withdraw, recycle
    /// and ClearPool all match.
    /// </summary>
    [Header("Prefab")]
    public ZombieActor[] zombie_prefab_list;
    /// <summary>
    /// Its name is both the pool key and the value compared with the tapped collider's name, so
    /// chest copies keep that name.
    /// </summary>
    public ZombieChest chest_prefab;
    public Transform zombie_root;
    public Transform chest_root;
    /// <summary>
    /// Indexed by birth slot values, so it needs at least config.birth_count_max entries.
    /// </summary>
    [Header("Path")]
    public ZombiePath[] path_list;

    /// <summary>
    /// Chests currently on the ground. Their number is capped by config.chest_max_count, and
    /// PickUpChest empties the list.
    /// </summary>
    List<ZombieChest> chest_list = new List<ZombieChest>();
    int block_mask;

    /// <summary>
    /// Fixed set of config.zombie_count_max AIs reused across raids. An AI whose is_available is
    /// false is running a zombie and gets ticked.
    /// </summary>
    ZombieAI[] ai_list;

    ZombieRaidStateFte state = ZombieRaidStateFte.None;
    float timer;
    float raid_timer;
    /// <summary>
    /// zombie_count is this raid's total, zombie_created_count counts down the zombies still to
    /// spawn, and zombie_died_count counts deaths. The raid ends when deaths reach the total.
    /// </summary>
    int zombie_count;
    int zombie_created_count;
    int zombie_died_count;
    /// <summary>
    /// One counter per wall gun, five slots, indexed by the gun_index that the AI callbacks pass.
    /// </summary>
    int[] zombie_target_count_list;

    /// <summary>
    /// Handle of the repeating wall-gun timer. It is destroyed before a new timer is made, so only
    /// one runs.
    /// </summary>
    int update_id;

    float zombie_delay;

    /// <summary>
    /// How many leading entries of the shuffled birth_index_list a raid may spawn from.
    /// </summary>
    int birth_list_size;
    int[] birth_index_list;

    GameObject performer;
    string performerActionName = "attack_d";

    /// <summary>
    /// fteZombie and fteZombieLife are parallel arrays of this length. The lives are in seconds.
    /// </summary>
    const int zombieNum = 10;
    ZombieActor[] fteZombie = new ZombieActor[zombieNum];
    float[] fteZombieLife = new float[zombieNum];

    /// <summary>
    /// First chest ever dropped, returned by GetGiftBox. Later drops do not replace it.
    /// </summary>
    GameObject giftBox;
    /// <summary>
    /// Set by SetCanPickUpGiftBox and cleared on a successful tap, so one tap starts one
    /// PickUpChest.
    /// </summary>
    bool CanPickUpGiftBox = false;

    /// <summary>
    /// The pool, AIs and birth slots must exist before any caller starts a raid.
    /// </summary>
    void Awake()
    {
        state = ZombieRaidStateFte.None;
        block_mask = LayerMask.GetMask("UI", "Default");
        PreloadResources();
        InitAI();

        InitBirth();
    }

    void Start()
    {


    }

    /// <summary>
    /// Stops the wall-gun timer and empties the pools this object filled, keyed by prefab name.
    /// </summary>
    void OnDestroy()
    {
        TimerManager.Instance().DestroyTimer(update_id);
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
        // Nothing runs before the scene starts or during CreatZombie, which also rules out tap
        // pickup in those states.
        if (state == ZombieRaidStateFte.None || state == ZombieRaidStateFte.CreatZombie)
        {
            return;
        }
        // The scripted countdowns run only here. Once a life drops below zero, that zombie's death
        // effect and dead animation are triggered. The return skips raid logic and tap pickup.
        if (state == ZombieRaidStateFte.ZombieDie && fteZombie != null)
        {
            for (int i = 0; i < zombieNum; i++)
            {
                fteZombieLife[i] = fteZombieLife[i] - Time.deltaTime;
                if (fteZombieLife[i] < 0)
                {
                    fteZombie[i].PlayHitEffect(false);
                    fteZombie[i].PlayDeathEffect();
                    fteZombie[i].PlayAnimation(ZombieActor.AnimationType.dead, 0.3926991f);
                }
            }
            return;
        }

        // timer starts at zero, so the first ChangeStatus(Wait) reaches Raid on the next frame.
        if (state == ZombieRaidStateFte.Wait)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                state = ZombieRaidStateFte.Raid;
                raid_timer = UnityEngine.Random.Range(config.birth_delay_min, config.birth_delay_max);
            }
        }
        else if (state == ZombieRaidStateFte.Raid)
        {
            raid_timer -= Time.deltaTime;
            // Spawns at most one zombie per expired delay. Int Random.Range excludes its max, so
            // only the first birth_list_size shuffled slots are used. For example, slots [3,0,2,1]
            // with size 2 spawn only on paths 3 and 0.
            if (zombie_created_count > 0 && raid_timer <= 0)
            {
                int index = UnityEngine.Random.Range(0, birth_list_size);
                int path_index = birth_index_list[index];
                ZombiePath path = path_list[path_index];
                AddZombie(path);

                raid_timer = UnityEngine.Random.Range(config.birth_delay_min, config.birth_delay_max);
                zombie_created_count--;
            }

            for (int i = 0; i < ai_list.Length; ++i)
            {
                ZombieAI ai = ai_list[i];
                if (!ai.is_available)
                {
                    ai.Tick(Time.deltaTime);
                }
            }


            // Deaths are counted when they start, so the raid ends before the last death animation
            // finishes. Wait then holds for refresh_interval seconds.
            if (zombie_died_count >= zombie_count)
            {
                state = ZombieRaidStateFte.Wait;
                timer = config.refresh_interval;
                InitRaid();
            }
        }

        // Raycasts from the city camera against the UI and Default layers. Because pooled chests
        // carry the prefab's name, a name match identifies any chest.
        if (Input.GetMouseButtonUp(0) && CanPickUpGiftBox)
        {
            Ray ray = CityView.Current.CityCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            bool is_hit = Physics.Raycast(ray, out hit, 9999, block_mask);

            if (is_hit)
            {
                if (hit.collider.name == chest_prefab.name)
                {
                    CanPickUpGiftBox = false;
                    StartCoroutine(PickUpChest());
                }
            }
        }
    }


    /// <summary>
    /// Pre-creates config.zombie_count_max copies of each zombie prefab plus config.chest_max_count
    /// chests. For example, 3 prefabs with a max of 20 create 60 zombies.
    /// </summary>
    void PreloadResources()
    {
        for (int i = 0, n = zombie_prefab_list.Length; i < n; ++i)
        {
            GameObject prefab = zombie_prefab_list[i].gameObject;

            for (int j = 0; j < config.zombie_count_max; ++j)
            {
                GameObject go = GameObject.Instantiate(prefab);
                go.name = prefab.name;

                App.GameObjectPool.RecycleGo(prefab.name, go);
            }
        }

        for (int i = 0; i < config.chest_max_count; ++i)
        {
            GameObject prefab = chest_prefab.gameObject;
            GameObject go = GameObject.Instantiate(prefab);
            go.name = prefab.name;

            App.GameObjectPool.RecycleGo(chest_prefab.name, go);
        }
    }

    void InitAI()
    {
        ai_list = new ZombieAI[config.zombie_count_max];
        for (int i = 0; i < config.zombie_count_max; ++i)
        {
            ZombieAI ai = new ZombieAI();
            ai_list[i] = ai;
        }
    }

    /// <summary>
    /// Fills the slots 0..birth_count_max-1. InitRaid only swaps entries, so each value stays a
    /// valid path_list index.
    /// </summary>
    void InitBirth()
    {
        birth_index_list = new int[config.birth_count_max];
        for (int i = 0; i < birth_index_list.Length; ++i)
        {
            birth_index_list[i] = i;
        }
    }

    /// <summary>
    /// Sets up the next raid and restarts the wall-gun timer. The int ranges exclude their max:
    /// with zombie_count_min 5 and zombie_count_max 10, a raid has 5 to 9 zombies, which is below
    /// the ai_list size.
    /// </summary>
    void InitRaid()
    {
        birth_list_size = UnityEngine.Random.Range(config.birth_count_min, config.birth_count_max);
        // 随机洗牌
        for (int i = 0; i < birth_index_list.Length; ++i)
        {
            int rand_index = UnityEngine.Random.Range(0, birth_index_list.Length);
            int tmp = birth_index_list[i];
            birth_index_list[i] = birth_index_list[rand_index];
            birth_index_list[rand_index] = tmp;
        }

        zombie_count = UnityEngine.Random.Range(config.zombie_count_min, config.zombie_count_max);
        zombie_created_count = zombie_count;
        zombie_died_count = 0;
        // Fresh per-gun counters for each raid. This replaces any array set by SetWallGunEffect.
        zombie_target_count_list = new int[5];

        TimerManager.Instance().DestroyTimer(update_id);
        update_id = TimerManager.Instance().RepeatCallFunc(UpdateWallGuns, 1, 0f);
    }

    /// <summary>
    /// Pairs a random pooled zombie with a free AI on the given path, drawing its life time and
    /// speed from config ranges. The callbacks are reassigned each time because AI objects are
    /// reused.
    /// </summary>
    void AddZombie(ZombiePath path)
    {
        int rand = UnityEngine.Random.Range(0, zombie_prefab_list.Length);
        ZombieActor prefab = zombie_prefab_list[rand];
        string name = prefab.name;

        GameObject go = App.GameObjectPool.WithdrawGo(name);
        go.transform.SetParent(zombie_root);
        ZombieActor actor = go.GetComponent<ZombieActor>();

        float life_time = UnityEngine.Random.Range(config.zombie_life_time_min, config.zombie_life_time_max);
        float speed = UnityEngine.Random.Range(config.zombie_speed_min, config.zombie_speed_max);


        ZombieAI ai = GetAvailableAI();
        ai.Init(actor, path, life_time, speed);
        ai.CallbackHitStart = OnZombieHitStart;
        ai.CallbackDieStart = OnZombieDieStart;
        ai.CallbackDieEnd = OnZombieDieEnd;
    }

    /// <summary>
    /// gun_index must be 0 to 4, matching the five slots.
    /// </summary>
    void OnZombieHitStart(int gun_index)
    {
        zombie_target_count_list[gun_index] = zombie_target_count_list[gun_index] + 1;
    }

    void OnZombieDieStart(int gun_index)
    {
        ++zombie_died_count;
        zombie_target_count_list[gun_index] = zombie_target_count_list[gun_index] - 1;
    }

    /// <summary>
    /// A chest drops only while fewer than chest_max_count are down, with probability
    /// chest_possibility; for example, 0.25 drops on about one death in four.
    /// </summary>
    void OnZombieDieEnd(ZombieActor actor)
    {
        if (chest_list.Count < config.chest_max_count && UnityEngine.Random.value < config.chest_possibility)
        {
            GameObject gameObject = App.GameObjectPool.WithdrawGo(chest_prefab.name);
            gameObject.transform.SetParent(chest_root);
            gameObject.transform.position = actor.transform.position;

            ZombieChest chest = gameObject.GetComponent<ZombieChest>();
            chest.Init();
            chest_list.Add(chest);
            if (null == giftBox)
            {
                giftBox = gameObject;
            }
            App.EventMgr.Post(EventId.DropZombieGiftBox, null);
        }
    }

    void UpdateWallGuns(float dt)
    {
        if (CityBuildingWall.cur_instance != null)
        {
            CityBuildingWall.cur_instance.ShowGunFireEffect(zombie_target_count_list);
        }
    }

    /// <summary>
    /// Returns the first free AI. If none is free, it logs an error and returns null.
    /// </summary>
    ZombieAI GetAvailableAI()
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

    /// <summary>
    /// Plays each chest's pickup, waits one second, then returns every chest to the pool. The
    /// reward then comes from FakeRpIdleRewardList.
    /// </summary>
    IEnumerator PickUpChest()
    {
        for (int i = 0; i < chest_list.Count; i++)
        {
            var chest = chest_list[i];
            chest.PickUp();
        }
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < chest_list.Count; i++)
        {
            var chest = chest_list[i];
            App.GameObjectPool.RecycleGo(chest_prefab.name, chest.gameObject);
        }
        chest_list.Clear();

        proto_structs.RpIdleRewardList idle_reward = OfflineDataHooker.FakeRpIdleRewardList();
        MailRewardToaster.MailAttachmentToasterInfo info = new MailRewardToaster.MailAttachmentToasterInfo();
        info.title = DI18n.T("toaster.game_level.random_rewards");
        // If a numeric value lies outside the int range, Convert.ToInt32 throws OverflowException.
        info.silverReward = System.Convert.ToInt32(idle_reward.silver);
        info.foodReward = System.Convert.ToInt32(idle_reward.food);
        info.woodReward = System.Convert.ToInt32(idle_reward.wood);
        info.generalExpReward = System.Convert.ToInt32(idle_reward.generalexp);
        for (int i = 0; i < idle_reward.rewards.Count; ++i)
        {
            var data = idle_reward.rewards[i];
            info.dropVOs.Add(DropItemVO.CreatDropItemVO(data));
        }
        App.GUIMgr.ShowToaster(info, false);
        App.EventMgr.Post(EventId.PickUpZombieGiftBox);
    }

    /// <summary>
    /// The archer performer is placed inside the ResMgr load callback, while ten pooled zombies are
    /// placed at fixed local positions right away. Their lives only count down after
    /// ChangeStatus(ZombieDie).
    /// </summary>
    public void CreatZombieFte()
    {
        // 玩家
        App.ResMgr.Load<GameObject>(
            BattleV3.BattleConfig.GetActorRoleResName("archer", true),
            new ResMgr.OnAssetLoadedSuccess<GameObject>(prefab =>
            {
                performer = GameObject.Instantiate(prefab);
                performer.transform.SetParent(zombie_root);
                // A negative x scale mirrors the model at 0.4 scale.
                performer.transform.localScale = new Vector3(-0.4f, 0.4f, 0.4f);
                performer.transform.localPosition = new Vector3(10.276f, 0.5f, 11.587f);
                performer.GetComponent<Animator>().Play(performerActionName);
                // A speed of 0.01 keeps the attack pose almost still.
                performer.GetComponent<Animator>().speed = 0.01f;
            }),
            new ResMgr.OnAssetLoadedFailed(delegate(string err) { throw new UnityException(err); }));
        // 僵尸
        Vector3[] creatZombiePosotions = new Vector3[zombieNum];
        creatZombiePosotions[0] = new Vector3(9.887f, 0.5f, 10.845f);
        creatZombiePosotions[1] = new Vector3(9.64f, 0.5f, 11.245f);
        creatZombiePosotions[2] = new Vector3(10.233f, 0.5f, 11.282f);
        creatZombiePosotions[3] = new Vector3(10.118f, 0.5f, 11.032f);
        creatZombiePosotions[4] = new Vector3(10.45f, 0.5f, 10.961f);

        creatZombiePosotions[5] = new Vector3(9.447f, 0.5f, 11.702f);
        creatZombiePosotions[6] = new Vector3(9.404f, 0.5f, 11.347f);
        creatZombiePosotions[7] = new Vector3(9.712f, 0.5f, 11.757f);
        creatZombiePosotions[8] = new Vector3(9.718f, 0.5f, 11.538f);
        creatZombiePosotions[9] = new Vector3(9.913f, 0.5f, 11.239f);

        for (int i = 0; i < zombieNum; ++i)
        {
            int rand = UnityEngine.Random.Range(0, zombie_prefab_list.Length);
            ZombieActor prefab = zombie_prefab_list[rand];
            string name = prefab.name;

            GameObject go = App.GameObjectPool.WithdrawGo(name);
            go.transform.SetParent(zombie_root);
            go.transform.localPosition = creatZombiePosotions[i];

            ZombieActor actor = go.GetComponent<ZombieActor>();

            // Float Random.Range includes both ends, so lives fall between 1.5 and 3.5 seconds.
            float life_time = UnityEngine.Random.Range(1.5f, 3.5f);

            actor.PlayAnimation(ZombieActor.AnimationType.attack, 0.3926991f);
            actor.ChangeAnimationSpeed(UnityEngine.Random.Range(0.5f, 1f));
            actor.PlayHitEffect(false);

            fteZombie[i] = actor;
            fteZombieLife[i] = life_time;
        }
    }

    /// <summary>
    /// Sets all five gun counters to 1 (show) or 0 (hide) and pushes them to the wall at once. The
    /// array stays in use until InitRaid replaces it.
    /// </summary>
    public void SetWallGunEffect(bool isShow)
    {
        zombie_target_count_list = new int[5];
        if (isShow)
        {
            for (int i = 0; i < zombie_target_count_list.Length; i++)
            {
                zombie_target_count_list[i] = 1;
            }
        }
        else
        {
            for (int i = 0; i < zombie_target_count_list.Length; i++)
            {
                zombie_target_count_list[i] = 0;
            }
        }
        if (CityBuildingWall.cur_instance != null)
        {
            CityBuildingWall.cur_instance.ShowGunFireEffect(zombie_target_count_list);
        }
    }
    /// <summary>
    /// Wait runs InitRaid. ZombieDie turns on each scripted zombie's hit effect before Update
    /// starts their countdowns.
    /// </summary>
    public void ChangeStatus(ZombieRaidStateFte newState)
    {
        state = newState;
        if (state == ZombieRaidStateFte.Wait)
        {
            InitRaid();
        }
        else if (state == ZombieRaidStateFte.ZombieDie && fteZombie != null)
        {
            for (int i = 0; i < fteZombie.Length; i++)
            {
                fteZombie[i].PlayHitEffect(true);
            }
        }
    }

    /// <summary>
    /// Destroys the performer and scripted zombies rather than pooling them, and nulls the arrays
    /// so the ZombieDie branches skip them. It expects CreatZombieFte, and then InitRaid or
    /// SetWallGunEffect, to have run first.
    /// </summary>
    public void Clean()
    {
        App.ResMgr.Unload(BattleV3.BattleConfig.GetActorRoleResName("archer", true), typeof(GameObject));
        GameObject.DestroyImmediate(performer);
        for (int i = 0; i < fteZombie.Length; i++)
        {
            GameObject.DestroyImmediate(fteZombie[i].gameObject);
        }
        fteZombie = null;
        fteZombieLife = null;
        state = ZombieRaidStateFte.None;
        for (int i = 0; i < zombie_target_count_list.Length; i++)
        {
            zombie_target_count_list[i] = 0;
        }
        if (CityBuildingWall.cur_instance != null)
        {
            CityBuildingWall.cur_instance.ShowGunFireEffect(zombie_target_count_list);
        }
    }

    /// <summary>
    /// Null until the first chest drops.
    /// </summary>
    public GameObject GetGiftBox()
    {
        return giftBox;
    }

    public void SetCanPickUpGiftBox(bool isCan)
    {
        CanPickUpGiftBox = isCan;
    }
}
