/*
 * Shows a world boss tile. SetData sets the level, a power bar with a percentage, a floating
 * damage number and a remaining-time label for the current opening window, and a repeating timer
 * alternates the percentage and time labels. A change of level is treated as the old boss dying: a
 * death effect plays, then a born effect, then the model part for the new level loads. The
 * animations run on TimerManager timers whose ids are kept so OnRecycle can destroy them. MaxValue
 * fields mark that no data has arrived yet.
 */
using System;

using proto_structs;
using UnityEngine;

public class MapTileShellPVEBoss : MapTileShellBase
{

    /// <summary>
    /// Only Normal accepts new level updates; the other two states play out the death and rebirth
    /// timers.
    /// </summary>
    private enum BossState
    {
        Deathing,
        DeathToNormal,
        Normal,
    }

    public TextMesh powerPercentage;
    public TextMesh remainTime;
    public SpriteRenderer sprHurt;
    public GameObject objDeathEffect;
    public GameObject objBornEffect;
    public TextMesh hurt;
    public SpriteRenderer hurtBg;
    public Vector3 hurtPos1;
    public Vector3 hurtPos2;
    public Vector3 hurtPos3;

    private Animator animator;
    public SpriteRenderer lifeRender;
    private bool mIsBattling = false;

    /// <summary>
    /// MaxValue means unset; OnRecycle restores mLevel and mDisappearTime to it so the next SetData
    /// starts fresh.
    /// </summary>
    private uint mLevel = uint.MaxValue;
    private int mPower = int.MaxValue;
    private int mAllPower = int.MaxValue;
    private ulong mDisappearTime = ulong.MaxValue;
    private Vector3 mHurtObjScale = Vector3.one;

    private BossState mState = BossState.Normal;

    public override MapViewTileType ViewTileType
    {
        get { return MapViewTileType.PveBoss; }
    }

    int mSwapShowTimerId = -1;
    bool mShowPercent = true;

    protected override void Init()
    {
        base.Init();

        Utils.SetActive(objDeathEffect, false);
        Utils.SetActive(objBornEffect, false);
        // Full scale of the damage popup, captured once for the grow-in animation.
        mHurtObjScale = hurtBg.transform.localScale;
    }

    public void SetData(proto_structs.MapBossPve pveBossData, bool isNew)
    {
        uint oldLevel = mLevel;
        mLevel = pveBossData.level;
        coord = new Coord((int)pveBossData.x, (int)pveBossData.y);

        SetLevel(mLevel);
        BeginSwapShow();

        if (isNew)
        {
            UpdateState(mLevel, false);
            SetRemainTime();
            hurtBg.gameObject.SetActive(false);
        }
        else
        {
            // A level change means the previous boss died, so its whole remaining power is shown
            // as lost: 200 of 1000 left gives -0.2, shown as -20.
            if (oldLevel != mLevel)
            {
                UpdateState(mLevel, true);
                ShowLifeDecreased(-(float)mPower / mAllPower);
            }
            else
            {
                UpdateState(mLevel, false);
                if (pveBossData.currentPower != mPower)
                {
                    // At the same level only a drop in power shows a popup, for example 500 to 450
                    // of 1000 gives -0.05; a rise shows nothing.
                    int offset = mPower - pveBossData.currentPower;
                    if (offset > 0)
                        ShowLifeDecreased(-(float)offset / pveBossData.allPower);
                }
            }
        }

        // The bar is redrawn only on change: Lerp clamps the ratio to 0..1, and the same value
        // times 100 is the percentage.
        if (pveBossData.currentPower != mPower)
        {
            Vector3 scale = lifeRender.transform.localScale;
            float d = Mathf.Lerp(0f, 1f, (float)pveBossData.currentPower / (float)pveBossData.allPower);
            scale.x = d;
            lifeRender.transform.localScale = scale;
            powerPercentage.text = Utils.ToFloatString(d * 100);
        }

        mPower = pveBossData.currentPower;
        mAllPower = pveBossData.allPower;
    }

    public override void OnHeartBeat()
    {
        SetRemainTime();
    }

    private void SetRemainTime()
    {
        ulong currTime = App.ProxyMgr.ApplicationProxy.CurrentServerTime;
        // The window is looked up once and cached until recycle.
        if (mDisappearTime == ulong.MaxValue)
        {
            DateTime serverTime = App.ProxyMgr.ApplicationProxy.ServerDateTime;
            // Start of the server day in seconds, found by subtracting the seconds elapsed since
            // midnight.
            ulong startTime = currTime - ((ulong)(serverTime.Hour * 3600 + serverTime.Minute * 60 + serverTime.Second));

            ulong lastTime = ulong.Parse(App.GDSMgr.Getparameter("world_boss_last_time").parameter_value);
            string strValues = App.GDSMgr.Getparameter("world_boss_open_times").parameter_value;
            string[] values = strValues.Split(new char[] { '|' });
            // Each '|'-separated entry is an opening hour, and the first window containing now
            // sets the end: entries 12 and 20 with a last time of 3600, read at 12:30, give the
            // window 12:00 to 13:00 and 1800 s left.
            for (int i = 0; i < values.Length; ++i)
            {
                ulong tempVal = ulong.Parse(values[i]);
                ulong tempBegin = startTime + tempVal * 3600;
                ulong tempEnd = tempBegin + lastTime;
                if (currTime >= tempBegin && currTime <= tempEnd)
                {
                    mDisappearTime = tempEnd;
                    break;
                }
            }
        }

        // Outside every window the label shows zero; once the end passes, the label keeps its last
        // text.
        if (mDisappearTime == ulong.MaxValue)
        {
            remainTime.text = TimeFormatter.FormatH2M2S2Colon(0);
        }
        else if (currTime < mDisappearTime)
        {
            ulong leftTime = mDisappearTime - currTime;
            remainTime.text = TimeFormatter.FormatH2M2S2Colon((int)leftTime);
        }
    }

    void BeginSwapShow()
    {
        // Only one swap timer runs per shell; its id is cleared on recycle.
        if (mSwapShowTimerId != -1)
            return;
        mSwapShowTimerId = TimerManager.Instance().RepeatCallFunc((float dt) => {
            // Each tick shows one label, hides the other, then flips the flag.
            powerPercentage.gameObject.SetActive(mShowPercent);
            remainTime.gameObject.SetActive(!mShowPercent);
            mShowPercent = !mShowPercent;
        }, 5, 0.0f);
    }

    int mLifeDecreasedTimerId = -1;

    private void ShowLifeDecreased(float value)
    {
        hurt.text = Utils.ToFloatString(value * 100);
        // Two phases over 3 s. During the first 0.5 s the popup moves from hurtPos1 to hurtPos2
        // while growing from zero to full scale; after that it moves to hurtPos3 while fading out.
        // At 1.75 s, for example, the rate is 1.25 / 2.5 = 0.5, giving alpha 0.5.
        float curTime = 0f;
        float stateOneTime = 0.5f;
        float totalTime = 3f;
        mLifeDecreasedTimerId = TimerManager.Instance().RepeatCallFunc((float dt)=>{
            curTime += dt;
            if (curTime < stateOneTime)
            {
                var rate = curTime / stateOneTime;
                Vector3 pos = Vector3.Lerp(hurtPos1, hurtPos2, rate);
                sprHurt.transform.localPosition = pos;

                Vector3 val = mHurtObjScale * rate;
                sprHurt.transform.localScale = val;
            }
            else
            {
                var rate = (curTime - stateOneTime) / (totalTime-stateOneTime);
                Vector3 pos = Vector3.Lerp(hurtPos2, hurtPos3, rate);
                sprHurt.transform.localPosition = pos;

                var color = hurt.color;
                color.a = 1 - rate;
                hurt.color = color;

                color = hurtBg.color;
                color.a = 1 - rate;
                hurtBg.color = color;
            }
        }, 0, totalTime, delegate()
        {
            // Start callback: shows the popup background and restores the full alpha that the
            // previous fade left at zero.
            hurtBg.gameObject.SetActive(true);
            Color color = hurt.color;
            color.a = 1;
            hurt.color = color;
            color = hurtBg.color;
            color.a = 1;
            hurtBg.color = color;
        }, delegate()
        {
            // End callback hides the background again.
            hurtBg.gameObject.SetActive(false);
        });
    }

    private void UpdateState(uint level, bool isBossDead)
    {
        // Calls while Deathing or DeathToNormal are ignored, so a level update during the sequence
        // cannot cut it short.
        switch (mState)
        {
            case BossState.Deathing:
                break;
            case BossState.DeathToNormal:
                break;
            case BossState.Normal:
                if (isBossDead)
                {
                    EnterState(BossState.Deathing);
                }
                else
                {
                    EnterState(BossState.Normal);
                }
                break;
        }
    }

    int mBornTimerId = -1;
    int mDeathTimerId = -1;
    private void EnterState(BossState state)
    {
        mState = state;
        switch (mState)
        {
            case BossState.Normal:
                SetSelfPart(mLevel);
                break;
            case BossState.DeathToNormal:
                Utils.SetActive(objBornEffect, true);
                // The born effect hides after 1 s on its own timer, while Normal is entered at
                // once to load the new level's part.
                mBornTimerId = TimerManager.Instance().DelayCallFunc((float dt)=>
                {
                    Utils.SetActive(objBornEffect, false);
                    mBornTimerId = -1;
                }, 1f);
                EnterState(BossState.Normal);
                break;
            case BossState.Deathing:
                // The model is hidden; after 1 s the death effect goes away and the rebirth state
                // begins.
                Utils.SetActive(objDeathEffect, true);
                Utils.SetActive(animator.gameObject, false);
                mDeathTimerId = TimerManager.Instance().DelayCallFunc((float dt) =>
                {
                    Utils.SetActive(objDeathEffect, false);
                    mDeathTimerId = -1;
                    mState = BossState.DeathToNormal;
                    EnterState(BossState.DeathToNormal);
                }, 1f);
                break;
        }
    }

    private void SetSelfPart(uint level)
    {
        uint partKey = MapPrefabDef.GetPveBossPartKey(level);

        // A part for another level is recycled so the matching one can be fetched from the pool.
        if (this.PartKey != 0 && this.PartKey != partKey)
        {
            this.RecyclePart();
        }
        mState = BossState.Normal;

        if (!this.HasPart)
        {
            string nameStr = MapPrefabDef.GetPveBossPartName(level);
            GameObject go = ObjectPoolManager.Instance().GetObject(nameStr);
            go.name = nameStr;
            this.PartKey = partKey;
            this.AttachPart(go);

            // A freshly attached part gets the idle or attack animation that matches the current
            // battle flag.
            ResetBattlingState();
        }
    }

    private void ResetBattlingState()
    {
        if (mIsBattling)
        {
            animator.Play("attack");
        }
        else
        {
            animator.Play("idle");
        }
    }

    public override void ShowBattlingEffect()
    {
        base.ShowBattlingEffect();
        mIsBattling = true;
        ResetBattlingState();
    }

    public override void RmBattlingEffect()
    {
        base.RmBattlingEffect();
        mIsBattling = false;
        ResetBattlingState();
    }

    public override void AttachPart(GameObject tilePart)
    {
        base.AttachPart(tilePart);
        MapTilePartPveBoss part = tilePart.GetComponent<MapTilePartPveBoss>();
        // The animator comes from the attached part, and its object is re-shown because the death
        // state hides it.
        animator = part.animator;
        Utils.SetActive(animator.gameObject, true);
    }

    public override GameObject DetachPart()
    {
        return base.DetachPart();
    }

    public override void OnRecycle()
    {
        base.OnRecycle();
        mLevel = uint.MaxValue;
        // Timer ids above 0 are live; each is destroyed and cleared so no callback touches the
        // recycled shell.
        if (mLifeDecreasedTimerId > 0)
        {
            TimerManager.Instance().DestroyTimer(mLifeDecreasedTimerId);
            mLifeDecreasedTimerId = -1;
        }

        if (mSwapShowTimerId > 0)
        {
            TimerManager.Instance().DestroyTimer(mSwapShowTimerId);
            mSwapShowTimerId = -1;
        }

        if (mBornTimerId > 0)
        {
            TimerManager.Instance().DestroyTimer(mBornTimerId);
            mBornTimerId = -1;
        }

        if (mDeathTimerId > 0)
        {
            TimerManager.Instance().DestroyTimer(mDeathTimerId);
            mDeathTimerId = -1;
        }

        mDisappearTime = ulong.MaxValue;
        mState = BossState.Normal;
        Utils.SetActive(objDeathEffect, false);
        Utils.SetActive(objBornEffect, false);
        mIsBattling = false;
    }
}
