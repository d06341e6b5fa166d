using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BattleV3;
using GDSKit;
using proto_structs;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the world map, marches, rallies and the battle replay rest on, through the code the screens call, in
/// process: the game's tables loaded, and App's proxies made as FileDepInit makes them (put back after each test).
/// </summary>
public class MapRuleTests : IDisposable
{
    static readonly FieldInfo proxyMgrField = typeof(App).GetField("_proxyMgr", BindingFlags.NonPublic | BindingFlags.Static);
    static readonly FieldInfo gdsMgrField = typeof(App).GetField("_gdsMgr", BindingFlags.NonPublic | BindingFlags.Static);
    readonly object savedProxyMgr = proxyMgrField.GetValue(null), savedGdsMgr = gdsMgrField.GetValue(null);
    readonly List<Proxy> inited = new List<Proxy>();

    ProxyMgr Proxies()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH")))
            Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "map-rule-tests-" + Guid.NewGuid().ToString("N")));
        var gds = new GDSMgr();
        Drain(gds.StartInit());
        Drain(gds.InitGDSData());
        Drain(gds.FinishInit());
        gdsMgrField.SetValue(null, gds);
        if (App.EventMgr == null)
            App.EventMgr = new EventKit.EventMgr();
        var proxies = new GameObject("ProxyMgr").AddComponent<ProxyMgr>();
        proxies.CreateProxys();
        proxyMgrField.SetValue(null, proxies);
        return proxies;
    }

    void Init(Proxy proxy)
    {
        proxy.Init();
        inited.Add(proxy);
    }

    public void Dispose()
    {
        inited.ForEach(p => p.Destroy());
        proxyMgrField.SetValue(null, savedProxyMgr);
        gdsMgrField.SetValue(null, savedGdsMgr);
    }

    static void Drain(IEnumerator routine)
    {
        while (routine.MoveNext())
        {
        }
    }

    static MarchTeam Team(params string[] troops)
    {
        var team = new MarchTeam();
        for (int i = 0; i < troops.Length; i++)
            team.generalList.Add(new General { name = i == 0 ? "Corwin" : "Elia", unitType = troops[i], unitLevel = 1, unitQty = 100, level = 1 });
        return team;
    }

    void Researched(ProxyMgr p, string name)
    {
        Init(p.BuffDataProxy);
        var list = new RpResearchList();
        list.researchList.Add(new Research { name = name, level = 1 });
        typeof(ResearchProxy).GetMethod("OnRpResearchList", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(p.ResearchProxy, new object[] { list });
    }

    // The march dialog's time: 3600 × tiles / speed + coefficient a, the speed the (slowest) squad's table speed with
    // its march type's buff, times coefficient b (parameter table: a 2, b 10; infantry 10). A transport goes at a fixed
    // 50; a fortress march has the fortress speed-up (10/10000, rounded up per squad: 11) and its CD (60).
    [Theory]
    [InlineData(MarchType.ATTACK_MARCH, MarchSubType.PVP_MARCH, 362)]
    [InlineData(MarchType.TRANSPORT_MARCH, MarchSubType.RES_GATHER_MARCH, 74)]
    [InlineData(MarchType.FRONTIER_FORTRESS_MARCH, MarchSubType.PVP_MARCH, 390)]
    public void MarchTimeFollowsTheMarchType(MarchType type, MarchSubType sub, int seconds)
    {
        ProxyMgr p = Proxies();
        Init(p.BuffDataProxy);
        Assert.Equal(seconds, p.MarchTeamProxy.GetMarchTimeSecond(10, Team("infantry", "infantry"), type, sub));
    }

    // A researched march speed for sieges (0.25) speeds each squad before coefficient b, rounded up (10 → 13, 130 a
    // tile-hour): a city attack goes faster, a monster attack does not.
    [Fact]
    public void ResearchedSiegeSpeedOnlySpeedsCityAttacks()
    {
        ProxyMgr p = Proxies();
        Researched(p, "march_speed");
        MarchTeam team = Team("infantry");
        Assert.Equal(279, p.MarchTeamProxy.GetMarchTimeSecond(10, team, MarchType.ATTACK_MARCH, MarchSubType.PVP_MARCH));
        Assert.Equal(362, p.MarchTeamProxy.GetMarchTimeSecond(10, team, MarchType.ATTACK_MARCH, MarchSubType.PVE_MARCH));
    }

    // A squad research (squad_speed: a cavalry squad +0.5 for each cavalry squad in the team) speeds cavalry alone
    // (15 → 242 s), but a team with infantry goes at its slowest squad's speed (362 s).
    [Fact]
    public void TeamGoesAtItsSlowestSquadsSpeed()
    {
        ProxyMgr p = Proxies();
        Researched(p, "squad_speed");
        Assert.Equal(242, p.MarchTeamProxy.GetMarchTimeSecond(10, Team("cavalry"), MarchType.ATTACK_MARCH, MarchSubType.PVP_MARCH));
        Assert.Equal(362, p.MarchTeamProxy.GetMarchTimeSecond(10, Team("cavalry", "infantry"), MarchType.ATTACK_MARCH, MarchSubType.PVP_MARCH));
    }

    // Across camps the city's march centre speeds the team (its level's 2500/10000) after coefficient b, rounded up:
    // 100 → 125 a tile-hour; within the own camp it does not.
    [Fact]
    public void MarchCentreSpeedsMarchesAcrossCamps()
    {
        ProxyMgr p = Proxies();
        Init(p.BuffDataProxy);
        var buildings = new RpBuildingList();
        buildings.buildingList.Add(new Building { id = "mc", name = "secondary_marchcenter", level = 1, slot = 900 });
        p.CityProxy.SeedBuilidingList(buildings);
        App.EventMgr.Post(EventId.BuildingListReceived);
        MarchTeam team = Team("infantry");
        Assert.Equal(290, p.MarchTeamProxy.GetMarchTimeSecond(10, team, MarchType.ATTACK_MARCH, MarchSubType.PVP_MARCH, false));
        Assert.Equal(362, p.MarchTeamProxy.GetMarchTimeSecond(10, team, MarchType.ATTACK_MARCH, MarchSubType.PVP_MARCH, true));
    }

    static T Child<T>(GameObject parent) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    // A transport carries at most the market's load (level 1: 10). A slider taking the sum over it cuts the other two
    // rows in proportion, whole units (3, 6 and then 3: 0 and 1 off), and what that leaves (1) from the first other row.
    [Fact]
    public void TransportLoadStaysWithinTheMarketsLimit()
    {
        ProxyMgr p = Proxies();
        p.CityProxy.SeedCity(new RpCity { silver = 100, food = 100, wood = 100 });
        var buildings = new RpBuildingList();
        buildings.buildingList.Add(new Building { id = "m", name = "market", level = 1, slot = 8 });
        p.CityProxy.SeedBuilidingList(buildings);
        var root = new GameObject("AllianceTransportDialog");
        AllianceTransportDialog view = root.AddComponent<AllianceTransportDialog>();
        view.sldResource = new UISlider[3];
        view.lblLoadCount = new UILabel[3];
        view.lblAfterTaxLoadCount = new UILabel[3];
        for (int i = 0; i < 3; i++)
        {
            view.sldResource[i] = Child<UISlider>(root);
            view.lblLoadCount[i] = Child<UILabel>(root);
            view.lblAfterTaxLoadCount[i] = Child<UILabel>(root);
        }
        view.lblLoadTotalCount = Child<UILabel>(root);
        view.btnTransport = Child<UIButton>(root);
        view.lblTransportBtnText = Child<UILabel>(root);
        root.AddComponent<AllianceTransportMediator>().OnRegister();
        view.sldResource[0].value = 0.3f;
        view.sldResource[1].value = 0.6f;
        view.sldResource[2].value = 0.3f;
        Assert.Equal(new long[] { 2, 5, 3 }, view.mResource);
        Assert.Equal("[fff8ca]10 [f0c067]/ 10", view.lblLoadTotalCount.text);
        UnityEngine.Object.DestroyImmediate(root);
    }

    // No team, no time; an attack that is neither PvE nor PvP has no speed buff to take and is refused.
    [Fact]
    public void MarchTimeWithoutTeamOrWithAnUnknownAttack()
    {
        ProxyMgr p = Proxies();
        Init(p.BuffDataProxy);
        Assert.Equal(0, p.MarchTeamProxy.GetMarchTimeSecond(10, null, MarchType.ATTACK_MARCH, MarchSubType.PVP_MARCH));
        Assert.Throws<NotSupportedException>(() => p.MarchTeamProxy.GetMarchTimeSecond(10, Team("infantry"), MarchType.ATTACK_MARCH, MarchSubType.RES_GATHER_MARCH));
    }

    // A rally's countdown is its end less the server's now, and 0 once the end has passed (not a wrapped ulong).
    [Fact]
    public void RallyCountdownStopsAtItsEnd()
    {
        ProxyMgr p = Proxies();
        ulong now = p.ApplicationProxy.CurrentServerTime;
        Assert.InRange(MassUtils.GetMarchRemainingTime(new JobParams { endAt = now + 300 }), 299UL, 300UL);
        Assert.Equal(0UL, MassUtils.GetMarchRemainingTime(new JobParams { endAt = now - 5 }));
    }

    static MarchPlayerInfo Who(string id, string alliance)
    {
        return new MarchPlayerInfo { rpPlayerInfo = new RpPlayerInfo { playerId = id, allianceId = alliance } };
    }

    // A rally's state for the player: leader, member (own troops still on the way first), its target, another
    // alliance's rally, one's own alliance's rally to join; a recalled rally for anyone left over.
    [Theory]
    [InlineData("me", "A", null, "other", MarchStatus.MARCH_STATUS_WAIT_MASS, MassStatus.Attacker_Wait)]
    [InlineData("lead", "A", MarchStatus.MARCH_STATUS_JOIN_MASS, "other", MarchStatus.MARCH_STATUS_MARCHING, MassStatus.Member_March)]
    [InlineData("lead", "A", MarchStatus.MARCH_STATUS_WAIT_MASS, "other", MarchStatus.MARCH_STATUS_MARCHING, MassStatus.Member_MassMarch)]
    [InlineData("lead", "B", null, "me", MarchStatus.MARCH_STATUS_BATTLE, MassStatus.Defender_Battle)]
    [InlineData("lead", "B", null, "other", MarchStatus.MARCH_STATUS_WAIT_MASS, MassStatus.Helper_Wait)]
    [InlineData("lead", "A", null, "other", MarchStatus.MARCH_STATUS_WAIT_MASS, MassStatus.Audience_CanJoin)]
    [InlineData("lead", "A", null, "other", MarchStatus.MARCH_STATUS_RECALL_MASS, MassStatus.Recall)]
    public void RallyStateFollowsThePlayersPart(string leader, string alliance, MarchStatus? mine, string target, MarchStatus status, MassStatus expected)
    {
        ProxyMgr p = Proxies();
        p.GeneralProxy = null; // Seed refreshes the generals' flags only when there is a GeneralProxy
        p.PlayerProxy.Seed(new RpPlayer { id = "me", allianceId = "A" });
        var rally = new MarchInfo { playerInfo = Who(leader, alliance), pvpTargetInfo = Who(target, "C"), marchStatus = status, massMarchInfo = new MassMarchInfo() };
        rally.massMarchInfo.memberList.Add(new MassMarchMember { playerInfo = Who(leader, alliance), marchStatus = MarchStatus.MARCH_STATUS_WAIT_MASS });
        if (mine != null)
            rally.massMarchInfo.memberList.Add(new MassMarchMember { playerInfo = Who("me", "A"), marchStatus = mine.Value });
        Assert.Equal(expected, MassUtils.GetMassStatus(rally));
    }

    static Instruction Step(int uid, long tick, int self)
    {
        return new MoveInstruction { Uid = uid, Tick = tick, SelfID = self };
    }

    // The replay takes the battle's instructions by tick (1/30 s from the battle's start), then by fighter, equal ones
    // in the order the server sent them; none before its time; the end only once the last one has been taken.
    [Fact]
    public void ReplayTakesInstructionsInTickOrder()
    {
        var replay = new InstructionManager();
        replay.Init(new List<Instruction> { Step(1, 30, 2), Step(2, 0, 5), Step(3, 30, 1), Step(4, 30, 1), Step(5, 31, 0) });
        Assert.Equal(2, replay.GetAvailableInstruction(0f).Uid);
        Assert.Null(replay.GetAvailableInstruction(0.99f));
        var taken = new List<int>();
        for (Instruction ins; (ins = replay.GetAvailableInstruction(1f)) != null; )
            taken.Add(ins.Uid);
        Assert.Equal(new[] { 3, 4, 1 }, taken);
        Assert.Equal(5, replay.GetAvailableInstruction(1.04f).Uid);
        Assert.False(replay.NoMoreInstruction);
        Assert.Null(replay.GetAvailableInstruction(2f));
        Assert.True(replay.NoMoreInstruction);
    }

    // A tile's highlight takes the colour of the tile's camp (the prefab's east green); a tile off the map, neutral.
    [Fact]
    public void HighlightTakesTheTilesCampColour()
    {
        var fx = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Map/MapHighlight", typeof(GameObject)))).GetComponent<MapTileHighlightEffect>();
        fx.SetColorByTile(new MapTileVO { camp = (int)CampType.CAMP_TYPE_E });
        Assert.Equal(new Color(0, 1, 0, 1), fx.effectRender.material.color);
        fx.SetColorByTile(null);
        Assert.Equal(fx.neutralColor, fx.effectRender.material.color);
    }
}
