using System;
using System.Collections;
using System.IO;
using GDSKit;
using proto_structs;
using Xunit;

[Collection("GameServer")]
public class PlayerJobTests
{
    const string Chrome = "GUIMgr(Clone)/uiContainer/MainChrome(Clone)/";
    const string Menu = Chrome + "EventMenuClick(Clone)/subViewContent/";
    const string Manage = Menu + "GeneralView(Clone)/generalManageViewContainer/GeneralManageView(Clone)/";
    const string Dialog = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_";

    static GameSession Generals()
    {
        var s = new GameSession();
        s.LogIn();
        s.Type("tap " + Chrome + "MapMenu(Clone)/btnGeneral");
        s.WaitFor("GeneralItem_2_0", 30, Manage + "generalGrid");
        return s;
    }

    // The first general levels up from the shared exp pool; a general at the player's level gets the code's limit notice.
    [Fact]
    public void GeneralLevelsUpAndTheLimitIsShown()
    {
        using (GameSession s = Generals())
        {
            string info = Manage + "generalInfoAnchor/GeneralInfo/levelUpItem";
            s.WaitFor("lblExp [UILabel text=\"10 / 200\"]", 30, info);
            s.Type("tap " + info + "/btnLevelUp");
            s.WaitFor("lblCurrentLevel [UILabel text=\"2\"]", 30, info);
            s.Type("tap " + Manage + "generalGrid/gridView/Content/GeneralItem_1_0");
            s.WaitFor("general.Brienne.name", 30, Manage + "lblGeneralName");
            s.Type("wait 1");
            s.Type("tap " + info + "/btnLevelUp");
            s.WaitFor("lblConfirm [UILabel text=\"popup.general_level.limit\"]", 30);
            Assert.Contains("GameServer: H_UPGRADE_GENERAL", s.ServerOutput);
        }
    }

    // The equipment tab lists the equipment no general wears; a listed weapon is worn and fills the weapon slot.
    [Fact]
    public void EquipmentIsWornFromTheList()
    {
        using (GameSession s = Generals())
        {
            string tab = Manage + "generalEquipmentAnchor/GeneralEquipment/";
            s.Type("tap " + Manage + "tglEquipment");
            string list = s.WaitFor("Equipment_2_WEAPON", 30, tab + "equipmentGridView");
            Assert.Contains("Equipment_1_WEAPON", list);
            s.Type("wait 1");
            s.Type("tap " + tab + "equipmentGridView/Content/EquipmentItem(Clone)[1]");
            s.WaitFor("buttonPutOn", 30, tab + "parentItem2");
            s.Type("wait 1");
            s.Type("tap " + tab + "parentItem2/EquipmentDetail(Clone)/buttonPutOn");
            s.WaitFor("equipmentIcon [CircleSprite spriteName=\"Equipment_2_WEAPON\"]", 30, tab + "slot3");
        }
    }

    // A store item is bought through the item dialog; a bag item is used and its count drops.
    [Fact]
    public void StoreItemIsBoughtAndABagItemUsed()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            string view = Menu + "ItemShopView(Clone)/listGroup/itemListView/listView/itemListItemTmp(Clone)";
            string confirm = Dialog + "Blur(Clone)/Content/ItemOperationDialog(Clone)/btnFunction";
            s.Type("tap " + Chrome + "TopLeftMenu/gridItem/ShopMenu(Clone)");
            s.WaitFor("lblOffPrice [UILabel text=\"80\"]", 30, view + "[1]");
            s.Type("tap " + view + "[1]/storeGroup/btnBuy");
            s.WaitFor("btnFunction", 30, Dialog + "Blur(Clone)/Content/ItemOperationDialog(Clone)");
            s.Type("wait 1");
            s.Type("tap " + confirm);
            s.Type("wait 2");
            s.Type("tap " + Menu + "ItemShopView(Clone)/togType0");
            s.WaitFor("lblOwn [UILabel text=\"Own: 6\"]", 30, view + "[2]");
            s.Type("wait 2");
            s.Type("tap " + view + "[2]/inventoryGroup/btnUse");
            s.WaitFor("btnFunction", 30, Dialog + "Blur(Clone)/Content/ItemOperationDialog(Clone)");
            s.Type("wait 1");
            s.Type("tap " + confirm);
            s.WaitFor("lblOwn [UILabel text=\"Own: 5\"]", 30, view + "[2]");
            Assert.Contains("GameServer: H_BUY_ITEM", s.ServerOutput);
        }
    }

    // The payment screen shows the VIP level the account's exp reaches and the offers; a purchase goes to the billing
    // stand-in, which answers unpaid, so no payment reaches the game server and the offer is buyable again.
    [Fact]
    public void PurchaseEndsUnpaidAndTheOfferStaysBuyable()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            string pay = Dialog + "FadeInAndOut(Clone)/Content/PaymentDialog(Clone)";
            s.Type("tap " + Chrome + "PayMenu(Clone)/btnMore");
            string shown = s.WaitFor("lblBuyOther [UILabel text=\"common.moneysign4.99\"]", 30, pay);
            Assert.Contains("lblCurVipLevel [UILabel text=\"1\"]", shown);
            s.Type("tap " + pay + "/gridView/gridView/Content/itemTemplate(Clone)[1]/btnBuyOther");
            s.Type("wait 2");
            shown = s.WaitFor("btnBuyOther [UIButton", 30, pay + "/gridView/gridView/Content/itemTemplate(Clone)[1]");
            Assert.Contains("lblPaying [UILabel text=\"\"]", shown);
            Assert.DoesNotContain("H_PUT_FAKE_PAYMENT", s.ServerOutput);
        }
    }

    // The own profile shows the detail reply; rename refuses an empty and a short name with the code's messages,
    // accepts a free name and shows the server's answer when the name is taken.
    [Fact]
    public void ProfileRenameChecksTheName()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            string content = Dialog + "FadeInAndOut(Clone)/Content/";
            string rename = content + "PlayerRenameDialog(Clone)";
            s.Type("tap " + Chrome + "PlayerInfoMenu(Clone)/playerHead");
            s.WaitFor("lblKillTroop [UILabel text=\"120\"]", 30, content + "PlayerInfoDialog(Clone)");
            s.Type("tap " + content + "PlayerInfoDialog(Clone)/btnRename");
            s.WaitFor("inputPlayerName", 30, rename);
            s.Type("type " + rename + "/inputPlayerName ");
            s.WaitFor("lblNoInput [UILabel text=\"dialog.rename.inputtip\"]", 30, rename);
            s.Type("type " + rename + "/inputPlayerName Ab");
            s.WaitFor("dialog.rename.length", 30, rename + "/lblCheckResult");
            s.Type("type " + rename + "/inputPlayerName NewKing");
            s.WaitFor("dialog.rename.ok", 30, rename + "/lblCheckResult");
            s.Server("push CHECK_PLAYER_NAME {\"isOk\": false, \"errorMessage\": \"Name taken\"}");
            s.WaitFor("Name taken", 30, rename + "/lblCheckResult");
        }
    }

    static void Drain(IEnumerator routine)
    {
        while (routine.MoveNext())
        {
        }
    }

    static void LoadTables()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH")))
            Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "player-job-tests-" + Guid.NewGuid().ToString("N")));
        var mgr = new GDSMgr();
        Drain(mgr.StartInit());
        Drain(mgr.InitGDSData());
        Drain(mgr.FinishInit());
    }

    // A skill's upgrade price is the next level's row; at the top level there is nothing left to pay.
    [Fact]
    public void SkillUpgradeCostsComeFromTheNextLevel()
    {
        LoadTables();
        var skills = new SkillGDSProxy();
        SkillFinalInfo first = skills.GetSkillFinalInfo(101, 1);
        Assert.Equal(2000, first.skillUpgradeSilverCost);
        Assert.Equal(2, first.skillUpgradeItemCost);
        Assert.Equal(0, skills.GetSkillFinalInfo(101, SkillGDSProxy.MAX_SKILL_LEVEL).skillUpgradeSilverCost);
    }

    // An equipment attribute is the level's value plus, once starred, the star's increase for that attribute.
    [Fact]
    public void EquipmentAttributeAddsTheStarsIncrease()
    {
        LoadTables();
        var formula = new HardcodeGameFormula();
        int attack = (int)EquipmentPropertyType.ATTACK, life = (int)EquipmentPropertyType.LIFE;
        Assert.Equal(20, formula.CalculateEquipmentProperty(2, 1, 0, 1, attack, 0, 1f, false));
        Assert.Equal(100 + 5, formula.CalculateEquipmentProperty(2, 1, 1, 1, life, 0, 1f, false));
        Assert.Equal(100 + 3, formula.CalculateEquipmentProperty(2, 1, 1, 1, life, 0, 1f, true));
    }

    // Smelting: an equipment gives the star's chance out of 10000, a lucky stone a tenth of it.
    [Fact]
    public void SmeltChanceOfEquipmentAndStone()
    {
        LoadTables();
        var equipment = new EquipmentProxy();
        Assert.Equal(25f, equipment.GetEquipmentPercent(1, 1, EquipmentPostion.HELMET), 3);
        Assert.Equal(2.5f, equipment.GetStonePercent(1, 1, EquipmentPostion.HELMET), 3);
    }
}
