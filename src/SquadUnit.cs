/*
 * Shows one slot of a three-wide squad grid: its background and position sprite, a general's head,
 * lock flags, a timed effect and a block of nine pooled soldier figures. SetCurState is the main
 * entry: it records the general, side and lock, then shows the slot as empty, general only, or
 * general plus soldiers. Soldier building loads actor and role prefabs once into a static cache,
 * fills two object pools to nine each, then withdraws, assembles, animates and lays out nine
 * soldiers. A request that arrives while a load is running is queued and replayed afterwards.
 * RemoveAllSoldiers and OnDestroy return soldiers to the pools.
 */
using UnityEngine;
using System.Collections.Generic;

public class SquadUnit : Draggable {

	public enum SquadUnitState
	{
		EMPTY,
		GENERAL_IN,
		ALL_IN,
	}

	private const float soldierScaleFactor = 100;
	/// <summary>
	/// Each troop shows exactly this many figures, whatever the real troop count is, and the layout
	/// grid assumes three rows of three.
	/// </summary>
	private const int SHOW_NUMBER = 9; // 显示9个士兵
	
	public GameObject soldiers;
	public UISprite bg;
    public UISprite spritePosition;
    
	public UnityEngine.Color selectedColor;
	public UnityEngine.Color normalColor;
	public UnityEngine.Color enemyColor;
	
	public UnityEngine.Color enemyDefenderLockColor;
	public UnityEngine.Color myDefenderLockColor;
	
	// 锁上的sprite
	public UISprite atkLockSpr;
	public UISprite defenderLockSpr;

	public uint position;
	public string generalName;
	public GameObject effectParent;

	public GeneralHeadInUI gerHeadInBattle;

    public GameObject lockAttack;
    public GameObject lockDefense;
    public GameObject unitInfoObj;
    
    public bool isLock = false; // 此槽是否已经被锁定
    private bool isDefense = false;
	
	private bool isEnemy = false;

	/// <summary>
	/// Written only by SetCurState and read through curState, so other classes see the state but
	/// cannot set it.
	/// </summary>
	private SquadUnitState _curState;
	public SquadUnitState curState{
		get{
			return _curState;
		}
	}

	/// <summary>
	/// Called at the end of every unlocked SetCurState, with the troop type that was passed in
	/// (null for an empty slot).
	/// </summary>
	public System.Action<SquadUnit, string> hdlOnSetState;
	
	// 创建的士兵的信息
	private string actorName = string.Empty;
	private string roleName = string.Empty;
	// 造的兵存入对象池的信息
	private string actorPoolName = string.Empty;
	private string rolePoolName = string.Empty;
	
	private string mCurPrefabName = string.Empty;
	private string mCurRolePrefabName = string.Empty;
	private bool mCurIsDefense = false;

	/// <summary>
	/// isLoading is true from the start of a soldier request until DoCreateSoldiers finishes or a
	/// prefab load fails; the pending fields hold only the latest request made during that time, so
	/// earlier ones are overwritten.
	/// </summary>
	private bool isLoading = false;
	private bool hasPending = false;
	private string pendingTroopType = null;
	private int pendingTroopNumber = 0;
	private bool pendingIsDefense = false;
	private bool pendingIsHuman = false;
	
	public bool IsAttacker() {
        return !isDefense;
    }

	/// <summary>
	/// Slot position of a 1-based row and column on the three-wide squad grid: row 1 column 1 is
	/// position 0, row 2 column 1 is position 3.
	/// </summary>
	public static uint ToPos(int row, int col)
	{
		return (uint)((row - 1) * 3 + (col - 1));
	}
	
	// 当state = GENERAL_IN 或者 ALL_IN的时候 ge可以为null，只设置兵种属性信息
	public void SetCurState(SquadUnitState state, proto_structs.General ger = null,bool isLock = false, string trooptype = null, int troopLevel = 0
        , bool isDefense = false, ulong troopNumber = 0, bool isHuman = false)
    {
		// ger may be null, which leaves generalName null.
		this.generalName = ger != null ? ger.name : null;
		this.isDefense = isDefense;
		this.isLock = isLock;
        // isDefense is assigned just above because SetLock reads it to choose which lock flag to
        // show.
        SetLock(this.isLock);
        // A locked slot records the state but skips the visuals, the position sprite and the
        // hdlOnSetState callback.
        if (isLock) {
            _curState = state;
            return;
        }

		switch(state)
		{
            case SquadUnitState.EMPTY:
                {
                    _curState = SquadUnitState.EMPTY;
                    soldiers.SetActive(false);
                    Utils.SetActive(gerHeadInBattle.gameObject, false);
                    // Every branch removes the old soldiers first, which also drops any queued
                    // soldier request.
                    RemoveAllSoldiers();
                    break;
                }
            case SquadUnitState.GENERAL_IN:
                {
                    _curState = SquadUnitState.GENERAL_IN;
                    soldiers.SetActive(false);
                    Utils.SetActive(gerHeadInBattle.gameObject, true);
                    gerHeadInBattle.SetData(ger, trooptype, troopLevel, !isDefense);
                    RemoveAllSoldiers();
                    break;
                }
            case SquadUnitState.ALL_IN:
                {
                    _curState = SquadUnitState.ALL_IN;
                    soldiers.SetActive(true);
                    Utils.SetActive(gerHeadInBattle.gameObject, true);
                    gerHeadInBattle.SetData(ger, trooptype, troopLevel, !isDefense);
                    RemoveAllSoldiers();
                    // troopNumber is passed on, but the figures drawn are always SHOW_NUMBER.
                    CreateSquadSoldiersCo(trooptype, (int)troopNumber, isDefense, isHuman);
                    break;
                }
		}
		
		uint i = position;
        if (position > 4)
        {
            i = position;
        }
        else
        {
            i = position + 1;
        }
        spritePosition.spriteName = "squad_" + i.ToString();
        if (hdlOnSetState != null)
        {
            hdlOnSetState(this, trooptype);
        }
	}

	public void Select(){
		bg.color = selectedColor;
        spritePosition.color = selectedColor;
	}
	
	public void CancelSelect(){
		bg.color = isEnemy ? enemyColor : normalColor;
        spritePosition.color = isEnemy ? enemyColor : normalColor;
	}

    public void PutGeneralInSquadUnit(proto_structs.General ge, bool isDefense, bool isHuman = true)
    {
		// ge must not be null because its fields are read here; with no unit type or a quantity of
		// 0 only the general is shown.
		if(string.IsNullOrEmpty(ge.unitType) || ge.unitQty == 0)
		{
            SetCurState(SquadUnitState.GENERAL_IN, ge, false, ge.unitType, ge.unitLevel, isDefense, 0, isHuman);
		}
		else
		{
            SetCurState(SquadUnitState.ALL_IN, ge, false, ge.unitType, ge.unitLevel, isDefense, ge.unitQty, isHuman);
		}
    }

    public void PutGeneralInSquadUnitWithTroop(proto_structs.General ge, TroopUnit tu, bool isDefense, bool isHuman)
    {
        // A null troop or a count of 0 shows only the general and takes the troop type from the
        // general; otherwise the troop's own name, level and curConfigCount are used.
        if (tu == null || tu.count == 0)
        {
            SetCurState(SquadUnitState.GENERAL_IN, ge, false, ge.unitType, ge.unitLevel, isDefense, 0, isHuman);
        }
        else
        {
            SetCurState(SquadUnitState.ALL_IN, ge, false, tu.troopName, tu.lv, isDefense, tu.curConfigCount, isHuman);
        }
    }

	/// <summary>
	/// Sets every sprite of each actor's role to a fixed colour whose green channel is HUE / 255,
	/// so HUE is expected in 0 to 255; for example, HUE 128 gives roughly (0.95, 0.50, 0.90).
	/// </summary>
	public void SetColorStype(float HUE)
	{
		GameObject targetRoot = Utils.FindChild(soldiers, "soldier_actors_root");
		if (null == targetRoot)
		{
			return;
		}
		
		foreach(Transform child in targetRoot.transform)
		{
			// 更新role的色相
			Transform roleRoot = Utils.FindChild(child.gameObject, "role_root").transform.GetChild(0);
			int len = roleRoot.childCount;
			for (int i = 0; i < len; ++i)
			{
				SpriteRenderer spRenderer = roleRoot.GetChild(i).gameObject.GetComponent<SpriteRenderer>();
				spRenderer.color = new Color(242f / 255f, HUE / 255f, 0.8988235f);
			}
		}
	}
    // remove all soldiers creatd from UnitSquads.
    public void RemoveAllSoldiers()
    {
        // Any request queued during a load is discarded here.
        hasPending = false;
        // Children are copied into an array first so the loop does not depend on the soldiers'
        // child list while objects are handed back to the pool.
        Transform[] trans = new Transform[soldiers.transform.childCount];
        for (int i = 0; i < soldiers.transform.childCount; i++ )
        {
            trans[i] = soldiers.transform.GetChild(i);
        }

        foreach (Transform actor in trans)
        {
            GameObject actorGo = actor.gameObject;
            GameObject roleGo = actorGo.transform.FindChild("role_root").GetChild(0).gameObject;
            // Role and actor go back to separate pools under the current pool names, so those
            // names must still be the ones used when these soldiers were built.
            App.GameObjectPool.RecycleGo(rolePoolName, roleGo);
            App.GameObjectPool.RecycleGo(actorPoolName, actorGo);
        }
    }

    private void CreateSquadSoldiersCo(string troopType, int troopNumber, bool isDefense, bool isHuman)
    {
        // A request that arrives while a load is in progress is kept and run once that load has
        // built its soldiers. The flag is cleared at the end of DoCreateSoldiers, or when a load
        // reports an error.
        if (isLoading)
        {
            hasPending = true;
            pendingTroopType = troopType;
            pendingTroopNumber = troopNumber;
            pendingIsDefense = isDefense;
            pendingIsHuman = isHuman;
            return;
        }
        isLoading = true;

        actorName = BattleV3.BattleConfig.GetActorShellResName(troopType, isHuman);
        roleName = BattleV3.BattleConfig.GetActorRoleResName(troopType, isHuman);
        // The prefix keeps these preparation pools apart from any other pools of the same
        // resources.
        actorPoolName = "prepare_" + actorName;
        rolePoolName = "prepare_" + roleName;
        // Stored in a field because DoCreateSoldiers may run later from a load callback and reads
        // the side from here.
        mCurIsDefense = isDefense;

        int targetCount = App.GameObjectPool.GetGoCount(actorPoolName);
        int roleCount = App.GameObjectPool.GetGoCount(rolePoolName);

        // Example: 4 actors and 9 roles pooled means only the actor prefab is loaded; 5 copies are
        // made and the build starts when the count reaches 9. If both pools are short, the two
        // callbacks share targetCount and roleCount through the closure, and whichever finishes
        // second triggers the build.
        if (targetCount < SHOW_NUMBER || roleCount < SHOW_NUMBER)
        {
            if (targetCount < SHOW_NUMBER)
            {
                LoadPrefabs(actorName, (GameObject prefab) =>
                {
                    while (targetCount < SHOW_NUMBER)
                    {
                        GameObject prefabObj = GameObject.Instantiate(prefab) as GameObject;
                        App.GameObjectPool.RecycleGo(actorPoolName, prefabObj);
                        targetCount++;
                        if (targetCount == SHOW_NUMBER && roleCount >= SHOW_NUMBER)
                        {
                            DoCreateSoldiers(troopType);
                        }
                    }
                });
            }

            if (roleCount < SHOW_NUMBER)
            {
                LoadPrefabs(roleName, (GameObject prefab) =>
                {
                    while (roleCount < SHOW_NUMBER)
                    {
                        GameObject prefabObj = GameObject.Instantiate(prefab) as GameObject;
                        App.GameObjectPool.RecycleGo(rolePoolName, prefabObj);
                        roleCount++;
                        if (targetCount >= SHOW_NUMBER && roleCount == SHOW_NUMBER)
                        {
                            DoCreateSoldiers(troopType);
                        }
                    }
                });
            }
        }
        else
        {
            // Both pools already hold enough objects, so the build runs at once without loading.
            DoCreateSoldiers(troopType);
        }
    }

    private void DoCreateSoldiers(string troopType)
    {
        GameObject[] squads = new GameObject[SHOW_NUMBER];
        for (int i = 0; i < SHOW_NUMBER; i++)
        {
            GameObject pActorPrefab = App.GameObjectPool.WithdrawGo(actorPoolName);
            // The actor shell holds a role_root into which the withdrawn role is placed.
            GameObject objRoot = Utils.FindChild(pActorPrefab, "role_root");

            // 隐藏Effect
            GameObject effectRoot = Utils.FindChild(pActorPrefab, "effect_root");
            if (null != effectRoot)
            {
                effectRoot.SetActive(false);
            }

            GameObject roleRoot = App.GameObjectPool.WithdrawGo(rolePoolName);
            // Every role gets the same material from GetActorMat(false) and sorting order 2.
            roleRoot.GetComponentInChildren<Renderer>().sharedMaterial = BattleV3.BattleConfig.GetActorMat(false);
            roleRoot.GetComponentInChildren<Renderer>().sortingOrder = 2;

            // 绘制第二层显示对象
            Utils.AddChildAndReset(objRoot, roleRoot);

            Utils.AddChildAndReset(soldiers, pActorPrefab);
            // The x scale is negated for attackers, so they are mirrored to face the other way.
            pActorPrefab.transform.localScale = new Vector3((mCurIsDefense ? 1 : -1) * soldierScaleFactor, soldierScaleFactor, soldierScaleFactor);

            // 播放动画动作
            Animator roleRootAnimator = roleRoot.GetComponent<Animator>();
            string animationName = mCurIsDefense ? "casual_lt" : "casual_ld";
            // A random normalised start time keeps the nine figures out of step with one another.
            roleRootAnimator.Play(animationName, 0, UnityEngine.Random.Range(0f, 1f));
            squads[i] = pActorPrefab;
        }

        // 排序 
        LayoutSoldiers(troopType, squads, mCurIsDefense);

        // Cleared only after all nine are placed, so a request made during the build is queued
        // instead of taking objects from the same pools.
        isLoading = false;
        if (hasPending)
        {
            hasPending = false;
            // The soldiers just built are returned to the pools before the queued request starts,
            // so the replay begins from an empty slot.
            RemoveAllSoldiers();
            CreateSquadSoldiersCo(pendingTroopType, pendingTroopNumber, pendingIsDefense, pendingIsHuman);
        }
    }

    private void LoadPrefabs(string prefabName, System.Action<GameObject> callbackComplete)
    {
        // prefabDic is static, so each prefab is loaded once for all slots; when it is cached, the
        // callback runs synchronously before LoadPrefabs returns.
        if (prefabDic.ContainsKey(prefabName))
        {
            callbackComplete(prefabDic[prefabName]);
        }
        else
        {
            App.ResMgr.Load<GameObject>(prefabName, (obj) =>
            {
                prefabDic[prefabName] = obj;
                callbackComplete(obj);
            }, (error) =>
            {
                Debug.LogError("prefab loadAsync error: " + error);
                // After an error no soldiers are built, but the slot can accept new requests; a
                // queued request is not replayed.
                isLoading = false;
            });
        }
    }

    private void UnloadSoldierPrefab()
    {
    }

    void OnDestroy()
    {
        RemoveAllSoldiers();
    }

    private static Dictionary<string, GameObject> prefabDic = new Dictionary<string, GameObject>();
    /// <summary>
    /// Random jitter per troop type, shared by all slots, so every slot showing the same troop type
    /// uses the same scatter.
    /// </summary>
    private static Dictionary<string, Tupple<float, float>[]> offsets = new Dictionary<string, Tupple<float, float>[]>();

    /// <summary>
    /// Places the figures on a diamond-shaped 3x3 grid. Index i gives row i / 3 and column i % 3,
    /// which are mapped to x and y in {1, 0, -1}. Example with s = 22 and colOffset = 42.68: i = 0
    /// gives x = y = 1, so (0, 44); i = 4 is the centre (0, 0); i = 2 gives x = 1, y = -1, so
    /// (85.36, 0). Each result is then shifted by up to 4.4 units of jitter.
    /// </summary>
    private void LayoutSoldiers(string troopType, GameObject[] soldierActors, bool isDefence)
    {
        int n = soldierActors.Length;
        const float s = 22;
        const float colOffset = s * 1.94f;
        const float rowOffset = s * 0.2f;
        Tupple<float, float>[] os = null;
        // New offsets are generated when the type has none or a different figure count.
        if (!offsets.ContainsKey(troopType) || offsets[troopType].Length != n)
        {
            os = new Tupple<float, float>[n];
            for (int i = 0; i < n; ++i)
            {
                var o = new Tupple<float, float>();
                o.Item1 = Random.Range(-rowOffset, rowOffset);
                o.Item2 = Random.Range(-rowOffset, rowOffset);
                os[i] = o;
            }
            offsets.Add(troopType, os);
        }
        else
        {
            os = offsets[troopType];
        }
        for (int i = 0; i < n; ++i)
        {
            float x = -1 * (i / 3) + 1;
            float y = -1 * (i % 3) + 1;
            if (isDefence)
            {
                // Defenders mirror the grid through the centre, which turns the diamond around.
                x = -x;
                y = -y;
            }
            float posX = colOffset * x - colOffset * y + os[i].Item1;
            float posY = s * x + s * y + os[i].Item2;
            // z is tied to y, so depth order follows height on screen.
            soldierActors[i].transform.localPosition = new Vector3(posX, posY, 0.01f * posY);
        }
    }

    public void ShowEffect(GameObject effGo, float duration = 0)
    {
        // Only one effect is kept at a time: any timed removal is cancelled and old effects are
        // destroyed before the new one is attached.
        CancelInvoke("DestroyEffect");
        DestroyEffect();
        Utils.AddChildAndReset(effectParent, effGo);
        // Passing true includes inactive particle systems, so those are played too.
        ParticleSystem[] particleSystems = effGo.GetComponentsInChildren<ParticleSystem>(true);
        foreach (ParticleSystem ps in particleSystems)
        {
            ps.Play();
        }
        // A duration of 0 keeps the effect until RemoveEffect or the next ShowEffect.
        if (duration != 0)
        {
            Invoke("DestroyEffect", duration);
        }
    }

    private void DestroyEffect()
    {
        Utils.DestroyAllChildren(effectParent);
    }

    public void RemoveEffect()
    {
        CancelInvoke("DestroyEffect");
        DestroyEffect();
    }

    public void ShowHead()
    {
        // Does nothing in an empty slot, so an empty slot never shows a head.
        if(_curState != SquadUnitState.EMPTY)
        {
            gerHeadInBattle.gameObject.SetActive(true);
        }
    }

    public void HideHead()
    {
        if (_curState != SquadUnitState.EMPTY)
        {
            gerHeadInBattle.gameObject.SetActive(false);
        }
    }

	public void SetIsEnemy(bool isEnemy){
		this.isEnemy = isEnemy;
        bg.color = isEnemy ? enemyColor : normalColor;
        spritePosition.color = isEnemy ? enemyColor : normalColor;
		// Lock flag colours are refreshed only while the slot is locked; SetLock sets them again
		// whenever it locks.
		if (isLock)
		{
			if(isDefense)
			{
				defenderLockSpr.color = isEnemy ? enemyDefenderLockColor : myDefenderLockColor;
			}
			else{
				atkLockSpr.color = isEnemy ? enemyDefenderLockColor : myDefenderLockColor;
			}
		}
	}
    /// <summary>
    /// Locking hides the unit info, shows the flag for the current side (isDefense must already be
    /// set), colours and rotates it, and removes any effect. Unlocking hides both flags and shows
    /// the unit info again.
    /// </summary>
    public void SetLock(bool isLock)
    {
        if (isLock)
        {
            unitInfoObj.SetActive(false);
            lockAttack.SetActive(!isDefense);
            lockDefense.SetActive(isDefense);
			if(isDefense)
			{
				defenderLockSpr.color = isEnemy ? enemyDefenderLockColor : myDefenderLockColor;
				lockDefense.transform.localEulerAngles = lockFlagDefenderRotation;
			}
			else{
				atkLockSpr.color = isEnemy ? enemyDefenderLockColor : myDefenderLockColor;
				lockAttack.transform.localEulerAngles = lockFlagAttackerRotation;
			}
            RemoveEffect();
        }
        else
        {
            lockAttack.SetActive(false);
            lockDefense.SetActive(false);
            unitInfoObj.SetActive(true);
        }
    }
	
	/// <summary>
	/// The two lock flag angles are 180 degrees apart.
	/// </summary>
	static Vector3 lockFlagAttackerRotation = new Vector3(0f, 0f, -35.0f);
	static Vector3 lockFlagDefenderRotation = new Vector3(0f, 0f, 145f);
	
	public void SetHeadDragleable(){
		
	}
}
