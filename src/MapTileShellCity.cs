/*
 * Drives the map view of a city tile. SetData takes the server city record and the city's relation
 * to the player, then sets the title, level colour, camp icon, alliance tag and banner, captured
 * flag, protection shield and defense bar. The defense bar's ratio picks a damage state, and each
 * state change swaps a pooled damage effect on the shell. ShowCityBroken forces the collapse
 * effect and hides the UI. The shield stays up while the stored end time is not past, checked once
 * a second by a repeating invoke. SetData needs an attached MapTilePartCity and must run before
 * OnHeartBeat, which reads the stored city record.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using SPLayer = proto_structs.PlacedFlagAlliance;

public class MapTileShellCity : MapTileShellBase
{
    /// <summary>
    /// Visual damage levels: Fine has no effect object, and each other value owns one pooled
    /// effect.
    /// </summary>
    private enum CityStatus
    {
        Fine,
        Damage,
        DamageHeavy,
        Broken,
    }

    public GameObject uiRoot;
    public TextMesh lblTitle;
    public GameObject sprSelfFlag;
    public GameObject allianceInfo;
    public TextMesh lblAllianceTag;
    public MapAllianceBanner sprAllianceBanner;
    public MapAllianceBanner capturedFlag;

    public GameObject pfbProtectEffect;

    public Color lvBgSelfColor;
    public Color lvBgAllianceColor;
    public Color lvBgCampColor;
    public Color lvBgOtherCampColor;

    public Vector3 bannerCenterPos;
    public float bannerScaleNear;
    public float bannerScaleFar;

    public GameObject CampIcon;
    public Vector3 campIconCenterPos;

    public GameObject defenseRoot;
    public SpriteRenderer foreDefenseBar;
    public GameObject effectDamageTmp;
    public GameObject effectDamageHeavyTmp;
    public GameObject effectBrokenTmp;
    /// <summary>
    /// Pool keys: each effect is spawned and recycled under the same name, so these must stay
    /// paired with their matching template.
    /// </summary>
    static string effectDamageName = "EffectMapCityDamage";
    static string effectDamageHeavyName = "EffectMapCityDamageHeavy";
    static string effectBrokenName = "EffectMapCityCollapse";

    public float campScaleNear;
    public float campScaleFar;
    private Vector3 mBannerOriPos;
    private Vector3 mCampIconOrigPos;

    /// <summary>
    /// Last values pushed to the widgets, compared so that a flag or title is only redrawn when it
    /// changes.
    /// </summary>
    private string mLastAllianceFlag = string.Empty;
    private string mLastCapturedFlag = string.Empty;
    private string mLastTitle = string.Empty;

    private MapTilePartCity mPart;
    private proto_structs.MapCity mcityData;

    private GameObject mGoProtectEffect;
    private long mDefenseUntilTime;

    private GameObject effectDamage;
    private GameObject effectDamageHeavy;
    private GameObject effectBroken;

    /// <summary>
    /// State whose effect is currently attached; SetDefenseProgressValue swaps effects only when
    /// its computed state differs from this.
    /// </summary>
    private CityStatus cityStatus;

    protected override void Init()
    {
        // Base positions are captured before base.Init, so SetMapShowState can interpolate the
        // banner and camp icon between them and the center positions.
        mBannerOriPos = sprAllianceBanner.transform.localPosition;
        mCampIconOrigPos = CampIcon.transform.localPosition;
        mcityData = null;
        base.Init();
    }

    public override MapViewTileType ViewTileType
    {
        get { return MapViewTileType.City; }
    }

    public override void SetPitch(float eulurX)
    {
        base.SetPitch(eulurX);
        // Applies the opposite X angle to the own-city flag, undoing the pitch for it.
        sprSelfFlag.transform.localEulerAngles = new Vector3(-eulurX, 0f, 0f);
    }

    public override void SetMapShowState(MapView.MapShowState state, float processRate)
    {
        base.SetMapShowState(state, processRate);
        UpdatePosByState(state, processRate, sprAllianceBanner.transform, mBannerOriPos, bannerCenterPos);
        UpdatePosByState(state, processRate, CampIcon.transform, mCampIconOrigPos, campIconCenterPos);
        UpdateScaleByState(state, processRate, sprAllianceBanner.transform, bannerScaleNear, bannerScaleFar);
        UpdateScaleByState(state, processRate, CampIcon.transform, campScaleNear, campScaleFar);
    }

    public override void OnHeartBeat()
    {
        UpdateCityDefense();
    }

    public void SetData(string title, proto_structs.MapCity cityData, List<proto_structs.SatelliteCity> satellityCities, uint level, proto_structs.CampType logCamp, long defenseUntil, RelationType eRelation, SPLayer placedInfo = null, string allianceTag = null, string allianceBanner=null)
    {
        gameObject.SetActive(true);
        // Resets to Fine and removes any effect so the UpdateCityDefense call at the end picks the
        // effect afresh; a pooled shell reused for another city thus never keeps the old city's
        // damage look.
        cityStatus = CityStatus.Fine;
        ClearCityStatusEffect();
        mcityData = cityData;
        // Re-shows the UI that the Broken effect hides.
        uiRoot.SetActive(true);
        SetLevel(level);
        mPart.SetData(satellityCities, logCamp);

        // A missing placement record or an empty flag hides the captured flag and clears the
        // cache, so the same flag arriving later is drawn again.
        string beCapturedFlag = placedInfo == null ? string.Empty : placedInfo.allianceFlag;
        if (string.IsNullOrEmpty(beCapturedFlag))
        {
            Utils.SetActive(capturedFlag.gameObject, false);
            mLastCapturedFlag = string.Empty;
        }
        else if (mLastCapturedFlag != beCapturedFlag)
        {
            Utils.SetActive(capturedFlag.gameObject, true);
            capturedFlag.SetFlagStr(beCapturedFlag);
            mLastCapturedFlag = beCapturedFlag;
        }

        MapTileVO tileVO = App.ProxyMgr.MapProxy.GetTile(coord);

        if (AppEnv.IsFTE)
        {
            CampIcon.gameObject.SetActive(false);
        }
        else
        {
            // The camp icon shows only when the city's camp differs from the camp stored for this
            // tile and is not neutral; the camp's enum value indexes the sprite list, so that list
            // must follow the enum's order.
            if ((int)cityData.camp != tileVO.camp && cityData.camp != proto_structs.CampType.CAMP_TYPE_NEUTRAL)
            {
                CampIcon.gameObject.SetActive(true);
                var sprite2DList = CampIcon.GetComponent<Sprite2DList>();
                var sprRender = CampIcon.GetComponent<SpriteRenderer>();
                sprRender.sprite = sprite2DList.sprites[(int)cityData.camp];
            }
            else
            {
                CampIcon.gameObject.SetActive(false);
            }
        }

        if (!AllianceProxy.HasAlliance(allianceTag))
        {
            allianceInfo.SetActive(false);
            sprAllianceBanner.gameObject.SetActive(false);
        }
        else
        {
            allianceInfo.SetActive(true);
            lblAllianceTag.text = "[" + allianceTag + "]";
            sprAllianceBanner.gameObject.SetActive(true);
            if (mLastAllianceFlag != allianceBanner)//只有联盟旗帜改变时才会更新联盟旗帜
            {
                sprAllianceBanner.SetFlagStr(allianceBanner);
                mLastAllianceFlag = allianceBanner;
            }
        }
        sprLevelBg.color = GetLevelBgColor(eRelation);
        sprSelfFlag.gameObject.SetActive(eRelation == RelationType.my);
        if (eRelation == RelationType.my)
        {
            MapTileCityFlagEffect flagEffect = sprSelfFlag.GetComponent<MapTileCityFlagEffect>();
            if(flagEffect != null)
                flagEffect.SetEffectColor(logCamp);
        }

        if (mLastTitle != title)//只有标题改变时才会更新标题
        {
            lblTitle.text = Utils.EllipsisTextMeshString(title, lblTitle, 155f);
            mLastTitle = title;
        }

        // The end time is stored before the check because IsInProtectStatus compares this field
        // with the server time.
        mDefenseUntilTime = defenseUntil;
        if (IsInProtectStatus())
            ShowProtect();
        else
            HideProtect();

        UpdateCityDefense();
    }

    private Color GetLevelBgColor(RelationType eRelation)
    {
        // Any relation without a case returns Color.clear, a transparent background.
        var color = Color.clear;
        switch (eRelation)
        {
            case RelationType.my:
                color = lvBgSelfColor;
                break;
            case RelationType.guild:
                color = lvBgAllianceColor;
                break;
            case RelationType.camp:
                color = lvBgCampColor;
                break;
            case RelationType.otherCamp:
                color = lvBgOtherCampColor;
                break;
        }
        return color;
    }

    #region 显示城市保护状态

    private void ShowProtect()
    {
        // The shield is built once per shell and reused: it is parented keeping its local
        // transform, then its world rotation is zeroed and it is raised slightly on Y in world
        // space.
        if (null == mGoProtectEffect)
        {
            mGoProtectEffect = GameObject.Instantiate(pfbProtectEffect) as GameObject;
            Utils.AddChildAndKeepLocal(this.gameObject, mGoProtectEffect);            
            mGoProtectEffect.transform.rotation = Quaternion.Euler(Vector3.zero);
            Vector3 pos = mGoProtectEffect.transform.position;
            mGoProtectEffect.transform.position = new Vector3(pos.x, pos.y+0.133f, pos.z);
        }

        Utils.SetActive(mGoProtectEffect, true);
        {
            //计算特效一个周期的float值，并赋特效值，给特效播放的起始位置对准
            Animator anim = mGoProtectEffect.GetComponent<Animator>();
            float totalTime = Utils.GetAnimationClip(anim, "protect_anim").length;
            // Takes Time.time modulo the clip length: with Time.time 7.5 and a 2 s clip, 7.5 - 2 *
            // 3 = 1.5, so playback starts at 0.75 of the cycle. Shields shown at different moments
            // thus stay in step with the global clock.
            float time = UnityEngine.Time.time - totalTime * (int)(UnityEngine.Time.time / totalTime);
            float normalizedTime = time / totalTime;
            anim.Play("protect_ani", 0, normalizedTime);
        }

        // Polls once a second, after a one-second delay, until the shield expires.
        InvokeRepeating("UpdateProtectStatus", 1, 1);
    }

    private void HideProtect()
    {
        if (null != mGoProtectEffect)
        {
            Utils.SetActive(mGoProtectEffect, false);
        }
        // Zeroing the end time keeps IsInProtectStatus false until SetData supplies a new one.
        mDefenseUntilTime = 0;

        CancelInvoke("UpdateProtectStatus");
    }

    private void UpdateProtectStatus()
    {
        bool hideProtectTag = false;
        // Without the proxies the server time cannot be read, so the shield is dropped instead of
        // calling IsInProtectStatus.
        if (null == App.ProxyMgr || App.ProxyMgr.ApplicationProxy == null)
        {
            hideProtectTag = true;
        }
        else
        {
            if (!IsInProtectStatus())
                hideProtectTag = true;
        }
        if (hideProtectTag)
            HideProtect();
    }
    private bool IsInProtectStatus()
    {
        // The comparison is inclusive, so the shield still shows in the second equal to the end
        // time.
        return mDefenseUntilTime >= Convert.ToInt64(App.ProxyMgr.ApplicationProxy.CurrentServerTime);
    }

    #endregion

    public override void OnRecycle()
    {
        // Recycled shells drop the shield timer and the pooled effects, so a reused shell starts
        // bare.
        base.OnRecycle();
        HideProtect();
        ClearCityStatusEffect();
    }

    public override void AttachPart(GameObject tilePart)
    {
        base.AttachPart(tilePart);
        // Cached for SetData, which forwards the satellite cities and camp to this part.
        mPart = tilePart.GetComponent<MapTilePartCity>();
    }

    public override GameObject DetachPart()
    {
        // The part is recycled before the base detaches it.
        mPart.OnRecycle();

        return base.DetachPart();
    }

    #region 城市防御相关

    public void UpdateCityDefense()
    {
        // Reads the record stored by SetData. A broken city has no bar; its look comes from
        // ShowCityBroken.
        if(mcityData.cityStatus == proto_structs.CityStatusType.CITYSTATUS_BROKEN)
        {
            Utils.SetActive(defenseRoot, false);
            return;
        }
        int fixCityDefense = CityProxy.GetCityDenfense((int)mcityData.cityLevel, mcityData.curCityDefenceVal,mcityData.maxCityDefenceVal, mcityData.recoverAt, mcityData.cityStatus);
        // Defense at or above the maximum hides the bar; otherwise, for example, 300 of 1000 gives
        // a ratio of 0.3.
        if (fixCityDefense >= mcityData.maxCityDefenceVal)
        {
            Utils.SetActive(defenseRoot, false);
            return;
        }

        Utils.SetActive(defenseRoot, true);
        SetDefenseProgressValue((float)fixCityDefense / (float)mcityData.maxCityDefenceVal);
    }

    /// <summary>
    /// 设置城市的防御值，范围是0到1
    /// </summary>
    /// <param name="value"></param>
    private void SetDefenseProgressValue(float value)
    {
        // Lerp from 0 to 1 clamps the ratio into 0..1, and that value also becomes the bar's X
        // scale.
        value = Mathf.Lerp(0f, 1f, value);

        Vector3 scale = foreDefenseBar.transform.localScale;
        scale.x = value;
        foreDefenseBar.transform.localScale = scale;
        CityStatus state = CityStatus.Fine;
        // At least 0.7 is green Fine, at least 0.4 is yellow Damage, and anything lower is red
        // DamageHeavy; the 0.3 from the example above is red and gets the heavy effect.
        if (value >= 0.7f)
        {
            foreDefenseBar.color = Utils.GetProgressGreenColor();
            state = CityStatus.Fine;
        }
        else if (value >= 0.4f)
        {
            foreDefenseBar.color = Utils.GetProgressYellowColor();
            state = CityStatus.Damage;
        }
        else
        {
            foreDefenseBar.color = Utils.GetProgressRedColor();
            state = CityStatus.DamageHeavy;
        }

        // Effects are swapped only on a state change, so repeated heartbeats within the same band
        // spawn nothing.
        if (state != cityStatus)
        {
            cityStatus = state;
            ClearCityStatusEffect();
            AttackCityStatusEffect();
        }
    }

    public void ShowCityBroken()
    {
        // Broken is set directly, bypassing the defense bands; a later SetData resets it to Fine.
        cityStatus = CityStatus.Broken;
        ClearCityStatusEffect();
        AttackCityStatusEffect();
    }

    private void AttackCityStatusEffect()
    {
        // Each spawned effect is parented and reset under this shell; Fine spawns nothing.
        if (cityStatus == CityStatus.Damage)
        {
            effectDamage = App.GameObjectPool.SpawnGo(effectDamageTmp, effectDamageName);
            Utils.AddChildAndReset(gameObject, effectDamage);
            Utils.SetActive(effectDamage, true);
        }
        else if (cityStatus == CityStatus.DamageHeavy)
        {
            effectDamageHeavy = App.GameObjectPool.SpawnGo(effectDamageHeavyTmp, effectDamageHeavyName);
            Utils.AddChildAndReset(gameObject, effectDamageHeavy);
            Utils.SetActive(effectDamageHeavy, true);
        }
        else if (cityStatus == CityStatus.Broken)
        {
            // Collapse also hides the UI root, and the null check keeps a second call from
            // spawning another effect.
            if (effectBroken == null)
            {
                uiRoot.SetActive(false);
                effectBroken = App.GameObjectPool.SpawnGo(effectBrokenTmp, effectBrokenName);
                Utils.AddChildAndReset(gameObject, effectBroken);
                Utils.SetActive(effectBroken, true);
            }
        }
    }

    public void ClearCityStatusEffect()
    {
        // Each effect goes back to the pool under the name it was spawned with, and its field is
        // cleared either way.
        if (effectDamage != null)
        {
            App.GameObjectPool.RecycleGo(effectDamageName, effectDamage);
        }
        effectDamage = null;

        if (effectDamageHeavy != null)
        {
            App.GameObjectPool.RecycleGo(effectDamageHeavyName, effectDamageHeavy);
        }
        effectDamageHeavy = null;

        if (effectBroken != null)
        {
            App.GameObjectPool.RecycleGo(effectBrokenName, effectBroken);
        }
        effectBroken = null;
    }

    #endregion
}
