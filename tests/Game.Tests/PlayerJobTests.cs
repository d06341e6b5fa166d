/*
 * Drives the running game through a GameSession. Each step is a command line: a `wait 1` then
 * `tap` with a UI hierarchy path, or a `type`, `touch` or `key` command. WaitFor then waits for a
 * piece of text under a path, and its returned text is searched by the asserts. Server pushes
 * replace data mid-test, and ServerOutput is searched for the request names the game sent. The
 * last tests skip the UI: they load the data tables through GDSMgr, query proxies and the formula
 * directly, and step a settings row's alignment coroutine by hand.
 */
using System;
using System.Collections;
using System.IO;
using GDSKit;
using proto_structs;
using Xunit;

/// <summary>
/// xUnit runs the tests of one collection one after another, never in parallel. ServerTests carries
/// the same collection name, so its processes don't overlap these sessions either.
/// </summary>
[Collection("GameServer")]
public class PlayerJobTests
{
    /// <summary>
    /// The path constants build on each other: Menu extends Chrome, and Manage extends Menu. All
    /// three end in a slash, so a child name can be appended directly.
    /// </summary>
    const string Chrome = "GUIMgr(Clone)/uiContainer/MainChrome(Clone)/";
    const string Menu = Chrome + "EventMenuClick(Clone)/subViewContent/";
    const string Manage = Menu + "GeneralView(Clone)/generalManageViewContainer/GeneralManageView(Clone)/";
    /// <summary>
    /// Dialog ends mid-name at `DialogTemplate_`, so callers finish it with the template name, such
    /// as `Blur(Clone)`, `Empty(Clone)` or `FadeInAndOut(Clone)`.
    /// </summary>
    const string Dialog = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_";

    /// <summary>
    /// Every tap in this class goes through here, so each `tap` command is sent right after a `wait
    /// 1` command, and consecutive taps are always spaced by that wait.
    /// </summary>
    static void Tap(GameSession s, string path)
    {
        s.Type("wait 1");
        s.Type("tap " + path);
    }

    /// <summary>
    /// Logs in, opens the generals screen from the map menu's general button, and waits up to 30
    /// for GeneralItem_2_0 to appear under the grid. The grid is therefore filled when the caller
    /// gets the session. The caller owns the session and disposes it; every caller wraps it in
    /// `using`.
    /// </summary>
    static GameSession Generals()
    {
        var s = new GameSession();
        s.LogIn();
        Tap(s, Chrome + "MapMenu(Clone)/btnGeneral");
        s.WaitFor("GeneralItem_2_0", 30, Manage + "generalGrid");
        return s;
    }

    // The first general levels up from the shared exp pool, and its exp-item button uses an exp item; the next general's
    // stats replace the first's; a general at the player's level gets the code's limit notice.
    [Fact]
    public void GeneralLevelsUpAndTheLimitIsShown()
    {
        using (GameSession s = Generals())
        {
            // `info` is the level-up panel of the selected general. `use` is the first item row of
            // the resource-use dialog, where the exp item is listed.
            string info = Manage + "generalInfoAnchor/GeneralInfo/levelUpItem", use = Dialog + "Blur(Clone)/Content/ResourceUseDialog(Clone)/listView/itemTemplate(Clone)/";
            // The exp text must read 10 / 200 before the level-up is tapped, so the level change
            // at the next wait comes from that tap.
            s.WaitFor("lblExp [UILabel text=\"10 / 200\"]", 30, info);
            Tap(s, info + "/btnLevelUp");
            s.WaitFor("lblCurrentLevel [UILabel text=\"2\"]", 30, info);
            Tap(s, info + "/aniBtnUseItem");
            // The item dialog is open once its row title shows the 500-exp item's name key.
            s.WaitFor("item.general_exp_500.name", 30, use + "labelTitle");
            Tap(s, use + "buttonUse");
            Tap(s, Dialog + "Blur(Clone)/Content/ItemOperationDialog(Clone)/btnFunction");
            // After the use is confirmed, the row's count label must read 2.
            s.WaitFor("labelCountValue [UILabel text=\"2\"]", 30, use);
            // Tapping the mask behind the dialog closes it, and the wait for `no object` under the
            // row's path confirms it is gone before the grid is tapped.
            Tap(s, "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/mask");
            s.WaitFor("no object", 30, use);
            // GeneralItem_1_0 is a different grid entry from the first one shown, and its name and
            // exp replace the previous general's in the same labels.
            Tap(s, Manage + "generalGrid/gridView/Content/GeneralItem_1_0");
            s.WaitFor("general.Brienne.name", 30, Manage + "lblGeneralName");
            s.WaitFor("lblExp [UILabel text=\"100 / 800\"]", 30, info);
            Tap(s, info + "/btnLevelUp");
            // No path is given here, so the limit notice is waited for wherever it shows.
            s.WaitFor("lblConfirm [UILabel text=\"popup.general_level.limit\"]", 30);
            // The level-up request must have reached the server, not just changed the labels.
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
            Tap(s, Manage + "tglEquipment");
            // WaitFor returns the text shown under the grid. The same text is then checked for the
            // second weapon, so both weapons are listed.
            string list = s.WaitFor("Equipment_2_WEAPON", 30, tab + "equipmentGridView");
            Assert.Contains("Equipment_1_WEAPON", list);
            // Index [0] picks the first listed equipment entry; its detail opens under
            // parentItem2.
            Tap(s, tab + "equipmentGridView/Content/EquipmentItem(Clone)[0]");
            s.WaitFor("buttonPutOn", 30, tab + "parentItem2");
            Tap(s, tab + "parentItem2/EquipmentDetail(Clone)/buttonPutOn");
            // The put-on succeeds only if slot3's icon sprite turns into the worn weapon's sprite.
            s.WaitFor("equipmentIcon [CircleSprite spriteName=\"Equipment_2_WEAPON\"]", 30, tab + "slot3");
        }
    }

    // An equipment detail closes as its tab is left; the generals screen, left for the illustration book and opened
    // again, shows Sagard's worn helmet in its own slot, one slot a place, and the equipment list.
    [Fact]
    public void GeneralsScreenOpensAgainWithTheWornEquipment()
    {
        using (GameSession s = Generals())
        {
            // Unlike the other tests, `tab` has no trailing slash here, so every use adds its own
            // slash.
            string tab = Manage + "generalEquipmentAnchor/GeneralEquipment";
            Tap(s, Manage + "tglEquipment");
            s.WaitFor("Equipment_2_WEAPON", 30, tab + "/equipmentGridView");
            Tap(s, tab + "/equipmentGridView/Content/EquipmentItem(Clone)[0]");
            s.WaitFor("buttonPutOn", 30, tab + "/parentItem2");
            // Switching to the info tab and back is what should close the open detail; the wait
            // below expects parentItem2 to be listed as inactive within 10.
            Tap(s, Manage + "tglInfo");
            Tap(s, Manage + "tglEquipment");
            s.WaitFor("parentItem2 (inactive)", 10, tab + "/parentItem2");
            // Menu entry [1] opens the illustration view; the wait for its bonus title proves the
            // generals screen was left.
            Tap(s, Chrome + "EventMenuSwitch(Clone)/menuList/menuItemTemplate(Clone)[1]");
            s.WaitFor("lblBonusTitle", 30, Menu + "IllustrationView(Clone)");
            // Menu entry [8] returns to the generals screen, and the grid wait repeats the one in
            // Generals().
            Tap(s, Chrome + "EventMenuSwitch(Clone)/menuList/menuItemTemplate(Clone)[8]");
            s.WaitFor("GeneralItem_2_0", 30, Manage + "generalGrid");
            Tap(s, Manage + "generalGrid/gridView/Content/GeneralItem_2_0");
            Tap(s, Manage + "tglEquipment");
            // This waits on the whole equipment tab, so `shown` covers the slots as well as the
            // list.
            string shown = s.WaitFor("Equipment_2_WEAPON", 30, tab);
            // The two leading spaces are part of the searched text. The helmet check is limited to
            // the text from slot1's entry up to slot2's, so the helmet must sit in slot1 and not
            // merely somewhere on the tab.
            int slot1 = shown.IndexOf("  slot1"), slot2 = shown.IndexOf("  slot2");
            Assert.Contains("Equipment_1_HELMET", shown.Substring(slot1, slot2 - slot1));
            // Split yields one piece more than the separator's occurrences; for example, six slot
            // entries give seven pieces, and 7 - 1 = 6.
            Assert.Equal(6, shown.Split("GeneralEquipmentSlot(Clone)").Length - 1);
            // The tip is absent only while the equipment list has entries.
            Assert.DoesNotContain("noEquipmentTip", shown);
        }
    }

    // A store item is bought through the item dialog; a bag item is used and its count drops.
    [Fact]
    public void StoreItemIsBoughtAndABagItemUsed()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            // `view` names the shop rows. Appending an index such as [1] or [2] picks one row, and
            // the two tabs show different rows at the same index.
            string view = Menu + "ItemShopView(Clone)/listGroup/itemListView/listView/itemListItemTmp(Clone)";
            string confirm = Dialog + "Blur(Clone)/Content/ItemOperationDialog(Clone)/btnFunction";
            Tap(s, Chrome + "TopLeftMenu/gridItem/ShopMenu(Clone)");
            // Row [1] must show its price of 80 before its buy button is tapped.
            s.WaitFor("lblOffPrice [UILabel text=\"80\"]", 30, view + "[1]");
            Tap(s, view + "[1]/storeGroup/btnBuy");
            s.WaitFor("btnFunction", 30, Dialog + "Blur(Clone)/Content/ItemOperationDialog(Clone)");
            Tap(s, confirm);
            // The extra wait lets the purchase settle before the tab changes.
            s.Type("wait 2");
            // togType0 switches the shop from the store listing to the owned items, where row [2]
            // shows an own count.
            Tap(s, Menu + "ItemShopView(Clone)/togType0");
            s.WaitFor("lblOwn [UILabel text=\"Own: 6\"]", 30, view + "[2]");
            s.Type("wait 2");
            Tap(s, view + "[2]/inventoryGroup/btnUse");
            s.WaitFor("btnFunction", 30, Dialog + "Blur(Clone)/Content/ItemOperationDialog(Clone)");
            Tap(s, confirm);
            // The count falls by one, from 6 to 5, after a single confirmed use.
            s.WaitFor("lblOwn [UILabel text=\"Own: 5\"]", 30, view + "[2]");
            // The buy must also appear as a server request, not only as a changed count.
            Assert.Contains("GameServer: H_BUY_ITEM", s.ServerOutput);
        }
    }

    // The illustration book filters the generals by quality; a general's entry opens its detail with its combos.
    [Fact]
    public void IllustrationBookOpensAGeneralsDetail()
    {
        using (GameSession s = Generals())
        {
            string book = Menu + "IllustrationView(Clone)/";
            Tap(s, Chrome + "EventMenuSwitch(Clone)/menuList/menuItemTemplate(Clone)[1]");
            s.WaitFor("general.Corwin.name", 30, book + "griGeneral");
            // toggle2 is the quality filter. Elia appearing in the grid shows the filtered list
            // has loaded.
            Tap(s, book + "toggle2");
            s.WaitFor("general.Elia.name", 30, book + "griGeneral");
            // The first filtered entry's detail button opens the detail dialog, and its text is
            // returned for the combo check.
            Tap(s, book + "griGeneral/Content/generalItemTemplate(Clone)[0]/btnDetail");
            string detail = s.WaitFor("generalName [UILabel text=\"general.brienne.name\"]", 30, Dialog + "Blur(Clone)/Content/GeneralDetailDialog(Clone)");
            Assert.Contains("general_combo.combo_vanguard.name", detail);
        }
    }

    /// <summary>
    /// Opens the equipment tab of the currently selected general and taps grid row `row` (default
    /// 0). It then waits for the detail's smelt button. The generals screen must already be open,
    /// which Generals() ensures. The returned path ends in a slash, so callers append a button
    /// name.
    /// </summary>
    static string EquipmentDetail(GameSession s, int row = 0)
    {
        string tab = Manage + "generalEquipmentAnchor/GeneralEquipment/";
        Tap(s, Manage + "tglEquipment");
        s.WaitFor("Equipment_2_WEAPON", 30, tab + "equipmentGridView");
        Tap(s, tab + "equipmentGridView/Content/EquipmentItem(Clone)[" + row + "]");
        s.WaitFor("buttonSmelt", 30, tab + "parentItem2/EquipmentDetail(Clone)");
        return tab + "parentItem2/EquipmentDetail(Clone)/";
    }

    // Smelting a weapon with another raises its level and star and uses the material up.
    [Fact]
    public void EquipmentIsSmelted()
    {
        using (GameSession s = Generals())
        {
            // The smelt view opens in an Empty dialog template, not in the tab.
            string smelt = Dialog + "Empty(Clone)/Content/EquipmentDialog(Clone)/smeltView/";
            Tap(s, EquipmentDetail(s) + "buttonSmelt");
            // The chosen weapon starts at level 2 before smelting.
            s.WaitFor("labelLevelNow [UILabel text=\"Lv. 2\"]", 30, smelt);
            Tap(s, smelt + "gridEquipments/Content/EquipmentItem(Clone)");
            // Once a material is picked, the exp bar shows the current exp plus the material's
            // gain against the level's total.
            s.WaitFor("50 + 150 / 1000", 30, smelt);
            Tap(s, smelt + "buttonSmelt");
            string after = s.WaitFor("labelLevelNow [UILabel text=\"Lv. 3\"]", 30, smelt);
            // The text after the smelt must also contain the second star sprite.
            Assert.Contains("star2 [UISprite", after);
        }
        // A level-1 weapon's bar reads its level's 300 exp (400 - 100), as at level 2.
        using (GameSession s = Generals())
        {
            string smelt = Dialog + "Empty(Clone)/Content/EquipmentDialog(Clone)/smeltView/";
            // Row 1 is the other weapon, whose smelt bar starts at zero exp.
            Tap(s, EquipmentDetail(s, 1) + "buttonSmelt");
            s.WaitFor("labelExp [UILabel text=\"0 / 300\"]", 30, smelt);
        }
    }

    // A weapon shared in chat shows from the chat line's link.
    [Fact]
    public void EquipmentIsSharedInChat()
    {
        using (GameSession s = Generals())
        {
            // The share button opens the chat share dialog, whose send button posts the weapon
            // link.
            Tap(s, EquipmentDetail(s) + "buttonShare");
            s.WaitFor("btnSend", 30, Dialog + "FadeInAndOut(Clone)/Content/ChatShareDialog(Clone)");
            Tap(s, Dialog + "FadeInAndOut(Clone)/Content/ChatShareDialog(Clone)/btnSend");
            // The chat text ends in the shared weapon's suffix key and a closing url tag, so the
            // line carries a link.
            s.WaitFor("2_WEAPON.suffix[/url]", 30, Chrome + "ChatMenu(Clone)");
            // Tapping the chat line's message opens the share display dialog with the weapon's
            // level.
            Tap(s, Chrome + "ChatMenu(Clone)/objMsgAnchor/simpleMsgItemTemplate(Clone)/msg");
            s.WaitFor("labelEquipmentLv [UILabel text=\"Lv 2\"]", 30, Dialog + "Empty(Clone)/Content/EquipmentShareShowDialog(Clone)");
        }
    }

    // A chest from the bag shows its rewards; a fragment's info names how to get it.
    [Fact]
    public void BagChestShowsItsRewardsAndFragmentInfo()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            string shop = Menu + "ItemShopView(Clone)/listGroup/";
            Tap(s, Chrome + "TopLeftMenu/gridItem/ShopMenu(Clone)");
            // The filter entries must exist before the owned-items tab and filter [3] are tapped.
            s.WaitFor("filterItemTmp(Clone)", 30, shop + "itemFilterView");
            Tap(s, Menu + "ItemShopView(Clone)/togType0");
            Tap(s, shop + "itemFilterView/filterList/filterItemTmp(Clone)[3]");
            s.WaitFor("item.chest_wooden.name", 30, shop + "itemListView");
            Tap(s, shop + "itemListView/listView/itemListItemTmp(Clone)[0]/inventoryGroup/btnUse");
            // The toaster is searched across all of GUIMgr. The text returned with it must list a
            // reward count of x2.
            Assert.Contains("count [UILabel text=\"x2\"]", s.WaitFor("toaster.chest_reward_collected", 30, "GUIMgr(Clone)"));
            string fragments = Menu + "GeneralView(Clone)/FragmentManageViewContainer/FragmentManageView(Clone)/";
            // Menu entry [8] opens the generals view, where tglFragments switches to the fragment
            // list.
            Tap(s, Chrome + "EventMenuSwitch(Clone)/menuList/menuItemTemplate(Clone)[8]");
            s.WaitFor("tglFragments", 30, Menu + "GeneralView(Clone)");
            Tap(s, Menu + "GeneralView(Clone)/tglFragments");
            // The fragment's count text, with its color markup, must show before its sprite is
            // tapped for the info dialog.
            s.WaitFor("[c4b596]5[-]", 30, fragments + "fragmentComposite");
            Tap(s, fragments + "fragmentComposite/sprGeneral");
            s.WaitFor("lblHowtoget [UILabel text=\"general_fragment.Corwin.howtoget\"]", 30, Dialog + "Empty(Clone)/Content/ItemInfoDialog(Clone)");
        }
    }

    // At level 10 the black market lists its wares; a buy uses up a ware's count, a paid refresh (confirmed) lists others.
    // At the server day's noon (30 s after the login, by the login's refresh time) the wares are asked again.
    [Fact]
    public void BlackMarketBuysAndRefreshes()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            string market = Menu + "ItemShopView(Clone)/blackMarketViewContainer/BlackMarketShopView(Clone)";
            // The pushed PLAYER record replaces the logged-in player's level before the shop is
            // opened; the other fields are restated alongside it.
            s.Server("push PLAYER {\"id\": \"100001\", \"userId\": \"dev-tester\", \"name\": \"Tester\", \"desc\": \"\", \"level\": 10, \"exp\": 120, \"power\": 1500, \"realmId\": 1, \"gold\": 500, \"campType\": 1, \"icon\": \"Defalut_01\", \"allianceId\": \"\", \"energy\": 50, \"shareExp\": 500, \"shareSkillPoint\": 5, \"vipExperience\": 150, \"growthPoint\": 300, \"createAt\": 1700000000}");
            Tap(s, Chrome + "TopLeftMenu/gridItem/ShopMenu(Clone)");
            s.WaitFor("togType3", 30, Menu + "ItemShopView(Clone)");
            // togType3 is the black-market tab, and its ware list appears under `market`.
            Tap(s, Menu + "ItemShopView(Clone)/togType3");
            s.WaitFor("item.chest_wooden.name", 30, market);
            Tap(s, market + "/gridView/Content/ShopMenuItem_0_0/buyBtn");
            // After the buy, the first ware's text must contain `buy_enable:0`.
            s.WaitFor("buy_enable:0", 30, market + "/gridView/Content/ShopMenuItem_0_0");
            Tap(s, market + "/refreshButton");
            // The refresh asks for a spend confirmation, looked for anywhere under the dialog
            // mask.
            s.WaitFor("dialog.blackmarket.confirm_spend", 30, "GUIMgr(Clone)/uiContainer/DialogMask(Clone)");
            Tap(s, Dialog + "FadeInAndOut(Clone)/Content/DoubleConfirmDialogTemp(Clone)/btnConfirm");
            // The refresh-count label reads 0 after the confirmed refresh.
            s.WaitFor("[fabb30]0[-]", 30, market + "/tipRefreTimesLb");
            // Polls up to 40 times, one second apart, until the request name has appeared twice.
            // Split gives 3 pieces for 2 occurrences, so the loop stops as soon as a second
            // request is logged.
            for (int i = 0; i < 40 && s.ServerOutput.Split("H_GET_BLACKMARKET_ITEMS").Length < 3; i++) System.Threading.Thread.Sleep(1000);
            // Exactly two requests are expected; a third one by the end of the loop also fails.
            Assert.Equal(3, s.ServerOutput.Split("H_GET_BLACKMARKET_ITEMS").Length);
        }
    }

    // First pay shows once the server tells the payment status: unpaid it leads to the payment screen, paid it claims.
    [Fact]
    public void FirstPayLeadsToPaymentThenClaims()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            string view = Dialog + "Empty(Clone)/Content/ActivityFirstPayDlg(Clone)/root/ActivityFirstPayView(Clone)";
            // With frStatus 0 pushed, the first-pay menu entry appears, and the view shows the
            // unpaid state.
            s.Server("push PAYMENT_STATUS {\"frStatus\": 0}");
            s.WaitFor("FirstPayMenu(Clone)", 30, Chrome + "TopLeftMenu/gridItem");
            Tap(s, Chrome + "TopLeftMenu/gridItem/FirstPayMenu(Clone)");
            s.WaitFor("count [UILabel text=\"x5\"]", 30, view);
            // The unpaid button opens the payment dialog, recognized by its VIP level label.
            Tap(s, view + "/btnStatusPay");
            s.WaitFor("lblCurVipLevel", 30, Dialog + "FadeInAndOut(Clone)/Content/PaymentDialog(Clone)");
            Tap(s, Dialog + "FadeInAndOut(Clone)/btnClose");
            // The second push, with frStatus 1, makes the reopened view show the claim button
            // instead.
            s.Server("push PAYMENT_STATUS {\"frStatus\": 1}");
            Tap(s, Chrome + "TopLeftMenu/gridItem/FirstPayMenu(Clone)");
            s.WaitFor("btnStatusGet", 30, view);
            Tap(s, view + "/btnStatusGet");
            // The claim ends in a toaster, looked for anywhere under GUIMgr.
            s.WaitFor("toaster.claim_login_reward", 30, "GUIMgr(Clone)");
        }
    }

    // The glory exchange is bought once a day.
    [Fact]
    public void GloryIsBoughtOnceADay()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            string content = Dialog + "FadeInAndOut(Clone)/Content/";
            Tap(s, Chrome + "PlayerInfoMenu(Clone)/playerHead");
            s.WaitFor("btnEnterGlory", 30, content + "PlayerInfoDialog(Clone)");
            Tap(s, content + "PlayerInfoDialog(Clone)/btnEnterGlory");
            s.WaitFor("btnBuy", 30, content + "PlayerGloryDialog(Clone)");
            Tap(s, content + "PlayerGloryDialog(Clone)/btnBuy");
            // The exchange's left count must read 1 before the buy and 0 after, which is the
            // once-a-day limit in numbers.
            s.WaitFor("[f0c067]1[-]", 30, content + "GloryBuyDialog(Clone)/left_count_label");
            Tap(s, content + "GloryBuyDialog(Clone)/grid_view/Content/GloryBuyItem(Clone)[0]/buy_button");
            s.WaitFor("[f0c067]0[-]", 30, content + "GloryBuyDialog(Clone)/left_count_label");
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
            Tap(s, Chrome + "PayMenu(Clone)/btnMore");
            // The payment dialog is open once the price label of an offer shows; its returned text
            // also carries the current VIP level.
            string shown = s.WaitFor("lblBuyOther [UILabel text=\"common.moneysign4.99\"]", 30, pay);
            Assert.Contains("lblCurVipLevel [UILabel text=\"1\"]", shown);
            // Offer [1] is bought. After the wait, its button is looked up again in the same row.
            Tap(s, pay + "/gridView/gridView/Content/itemTemplate(Clone)[1]/btnBuyOther");
            s.Type("wait 2");
            shown = s.WaitFor("btnBuyOther [UIButton", 30, pay + "/gridView/gridView/Content/itemTemplate(Clone)[1]");
            // An empty paying label shows the row is back to its buyable state.
            Assert.Contains("lblPaying [UILabel text=\"\"]", shown);
            // The payment request name must never reach the server output.
            Assert.DoesNotContain("H_PUT_FAKE_PAYMENT", s.ServerOutput);
        }
    }

    // The own profile shows the detail reply; rename refuses an empty and a short name with the code's messages,
    // shows the server's answer when a name is taken, renames through the double confirm; the icon changes.
    [Fact]
    public void ProfileRenameChecksTheName()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            string content = Dialog + "FadeInAndOut(Clone)/Content/";
            string rename = content + "PlayerRenameDialog(Clone)";
            Tap(s, Chrome + "PlayerInfoMenu(Clone)/playerHead");
            // The kill count of 120 shows that the profile detail reply has filled the dialog.
            s.WaitFor("lblKillTroop [UILabel text=\"120\"]", 30, content + "PlayerInfoDialog(Clone)");
            Tap(s, content + "PlayerInfoDialog(Clone)/btnRename");
            s.WaitFor("inputPlayerName", 30, rename);
            // The command ends in a space and no text, so the input is set to empty, which brings
            // up the no-input tip.
            s.Type("type " + rename + "/inputPlayerName ");
            s.WaitFor("lblNoInput [UILabel text=\"dialog.rename.inputtip\"]", 30, rename);
            // A two-letter name gets the length message, and the seven-letter NewKing gets the ok
            // message.
            s.Type("type " + rename + "/inputPlayerName Ab");
            s.WaitFor("dialog.rename.length", 30, rename + "/lblCheckResult");
            s.Type("type " + rename + "/inputPlayerName NewKing");
            s.WaitFor("dialog.rename.ok", 30, rename + "/lblCheckResult");
            // The pushed check answer replaces the ok result with the server's own error text.
            s.Server("push CHECK_PLAYER_NAME {\"isOk\": false, \"errorMessage\": \"Name taken\"}");
            s.WaitFor("Name taken", 30, rename + "/lblCheckResult");
            // Typing the same name again sends a new check, and it must read ok before the rename
            // is tapped.
            s.Type("type " + rename + "/inputPlayerName NewKing");
            s.WaitFor("dialog.rename.ok", 30, rename + "/lblCheckResult");
            Tap(s, rename + "/btnRename");
            // The rename dialog is still open, so the double confirm lands in the second dialog
            // mask, [1].
            s.WaitFor("dialog.rename.ask", 30, "GUIMgr(Clone)/uiContainer/DialogMask(Clone)[1]");
            Tap(s, "GUIMgr(Clone)/uiContainer/DialogMask(Clone)[1]/DialogTemplate_FadeInAndOut(Clone)/Content/DoubleConfirmDialogTemp(Clone)/btnConfirm");
            // After the confirm, the chrome's player title shows the new name.
            s.WaitFor("lblTitle [UILabel text=\"NewKing\"]", 30, Chrome + "PlayerInfoMenu(Clone)");
            Tap(s, Chrome + "PlayerInfoMenu(Clone)/playerHead");
            s.WaitFor("sprIcon", 30, content + "PlayerInfoDialog(Clone)");
            Tap(s, content + "PlayerInfoDialog(Clone)/sprIcon");
            s.WaitFor("gnr_icon_Brienne", 30, content + "PlayerChangeIconDialog(Clone)");
            // Icon entry [8] is picked and confirmed; the menu's icon sprite then must be
            // gnr_icon_Brienne.
            Tap(s, content + "PlayerChangeIconDialog(Clone)/grid/PlayerIconItem(Clone)[8]");
            Tap(s, content + "PlayerChangeIconDialog(Clone)/btnConfirm");
            s.WaitFor("sprIcon [UISprite spriteName=\"gnr_icon_Brienne\"]", 30, Chrome + "PlayerInfoMenu(Clone)");
        }
    }

    // The arena's buy-times dialog buys a fight; a fixed relocation to a level-1 tile pops the rating, whose yes is
    // thanked, and the home compass counts from the new place; settings: a sound toggle, a language (its confirm,
    // cancelled, keeps EN), a push toggle.
    [Fact]
    public void ArenaTimesRelocationRatingAndSettings()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            string set = Menu + "GameSettingView(Clone)/", d = Dialog + "FadeInAndOut(Clone)/Content/";
            s.Type("touch CityView/BuildingsRoot/Slot_111/building_arena_1_1(Clone)");
            // The arena dialog opens from the city building with 5 remaining fights.
            s.WaitFor("[f0c067] 5\"", 30, d + "ArenaDialog(Clone)/labelRemainTimes");
            // The push sets zero remaining fights and zero buys, which enables the add-times
            // button.
            s.Server("push ARENA_SIMPLE_INFO {\"remainFightTimes\": 0, \"todayBuyTimes\": 0}");
            s.WaitFor("buttonAddTimes [UIButton", 30, d + "ArenaDialog(Clone)/buttonAddTimes");
            Tap(s, d + "ArenaDialog(Clone)/buttonAddTimes");
            // The buy dialog opens over the arena dialog, so it sits in the second dialog mask,
            // [1].
            string buy = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)[1]/DialogTemplate_FadeInAndOut(Clone)/Content/SkillPointDialog(Clone)";
            s.WaitFor("lblBuyTimes [UILabel text=\"dialog.arena.buy_times.times_left 1/1\"", 30, buy);
            Tap(s, buy + "/btnBuy");
            // One bought fight takes the remaining count from 0 to 1.
            s.WaitFor("[f0c067] 1\"", 30, d + "ArenaDialog(Clone)/labelRemainTimes");
            s.Type("key Escape");

            // The same PLAYER push as the black-market test, with the level raised to 20, happens
            // before the map opens.
            s.Server("push PLAYER {\"id\": \"100001\", \"userId\": \"dev-tester\", \"name\": \"Tester\", \"desc\": \"\", \"level\": 20, \"exp\": 120, \"power\": 1500, \"realmId\": 1, \"gold\": 500, \"campType\": 1, \"icon\": \"Defalut_01\", \"allianceId\": \"\", \"energy\": 50, \"shareExp\": 500, \"shareSkillPoint\": 5, \"vipExperience\": 150, \"growthPoint\": 300, \"createAt\": 1700000000}");
            // The account's transport march out at login is home: no march out stops the relocation.
            s.Server("push MARCHES {\"marches\": []}");
            Tap(s, Chrome + "MapMenu(Clone)/btnSwitchSceneMap");
            // The map's first tiles can take longer to appear than dialogs do, hence the 60.
            s.WaitFor("MapTileResourceShell", 60, "MapView/Lod0");
            Tap(s, Chrome + "MapCoordMenu(Clone)/btnSearch");
            s.WaitFor("inpX", 20, d + "MapLocateDialog(Clone)");
            // The coordinates are typed into the locate dialog; the coordinate menu must then read
            // X:100 Y:300.
            s.Type("type " + d + "MapLocateDialog(Clone)/inpX 100");
            s.Type("type " + d + "MapLocateDialog(Clone)/inpY 300");
            Tap(s, d + "MapLocateDialog(Clone)/btnConfirm");
            s.WaitFor("X:100 Y:300", 20, Chrome + "MapCoordMenu(Clone)");
            s.Type("wait 1");
            // Touches the screen point 640, 360 to open the info of the tile shown there; the
            // relocate button then appears in its menu.
            s.Type("touch 640 360");
            string space = Chrome + "CityInfoMenu(Clone)/subViewContent/MapOpenSpaceInfoView(Clone)/menuGo/button.relocate";
            s.WaitFor("button.relocate", 20, space);
            Tap(s, space);
            // The relocation takes an owned item, and exactly one is owned.
            s.WaitFor("lblOwn [UILabel text=\"[000000]Own: [000000]1\"", 30, d + "ItemConsumeDialog(Clone)");
            Tap(s, d + "ItemConsumeDialog(Clone)/useGroup/btnUse");
            s.WaitFor("desc_label [UILabel text=\"dialog.comment.is_enjoy\"]", 30, d + "CommentDialog(Clone)");
            // The compass distance of 1 is checked while the rating dialog is still open.
            s.WaitFor("distance [UILabel text=\"1\"]", 20, Chrome + "HomeCompass(Clone)");
            Tap(s, d + "CommentDialog(Clone)/btnPositive");
            // Yes leads to the thanks dialog, which shows a gold reward of 50.
            s.WaitFor("gold_num [UILabel text=\"50\"]", 30, d + "GoToCommentDialog(Clone)");
            s.Type("key Escape");
            Tap(s, Chrome + "MapMenu(Clone)/btnGeneral");
            // Menu entry [0] opens the settings view; group [0], item [1] is the sound effect
            // toggle.
            Tap(s, Chrome + "EventMenuSwitch(Clone)/menuList/menuItemTemplate(Clone)[0]");
            s.WaitFor("dialog.setting.sound_effect", 30, set + "scrollRegion");
            Tap(s, set + "scrollRegion/GameSettingGroup(Clone)[0]/GameSettingItem(Clone)[1]/tglChecked");
            s.WaitFor("tglChecked [UIToggle value=false]", 30, set + "scrollRegion/GameSettingGroup(Clone)[0]/GameSettingItem(Clone)[1]");
            // Group [4] holds the languages. Item [1] asks for a change, and cancelling leaves
            // item [0] checked.
            Tap(s, set + "scrollRegion/GameSettingGroup(Clone)[4]/GameSettingItem(Clone)[1]/tglChecked");
            s.WaitFor("dialog.setting.changelang.confirm", 30, d + "DoubleConfirmDialogTemp(Clone)");
            Tap(s, d + "DoubleConfirmDialogTemp(Clone)/btnCancel");
            s.WaitFor("tglChecked [UIToggle value=true]", 30, set + "scrollRegion/GameSettingGroup(Clone)[4]/GameSettingItem(Clone)[0]");
            // Category [3] switches to the notification settings, whose first toggle is turned
            // off.
            Tap(s, set + "menuList/categoryItemTemplate(Clone)[3]");
            Tap(s, set + "scrollRegionNotification/GameSettingGroup(Clone)/GameSettingItem(Clone)[0]/tglChecked");
            s.WaitFor("tglChecked [UIToggle value=false]", 30, set + "scrollRegionNotification/GameSettingGroup(Clone)/GameSettingItem(Clone)[0]");
            // The thanks must have sent the rating reward claim to the server.
            Assert.Contains("GameServer: H_CLAIM_RATE_REWARD", s.ServerOutput);
        }
    }

    // The language switch: FR picked in the settings and confirmed, the restart shows the realm screen in French.
    [Fact]
    public void LanguageSwitchRestartsInTheNewLanguage()
    {
        using (var s = new GameSession())
        {
            s.LogIn();
            // `set` points into group [4], the language group, where item [1] is FR.
            string set = Menu + "GameSettingView(Clone)/scrollRegion/GameSettingGroup(Clone)[4]/", d = Dialog + "FadeInAndOut(Clone)/Content/";
            Tap(s, Chrome + "MapMenu(Clone)/btnGeneral");
            Tap(s, Chrome + "EventMenuSwitch(Clone)/menuList/menuItemTemplate(Clone)[0]");
            s.WaitFor("lblName [UILabel text=\"FR\"", 30, set + "GameSettingItem(Clone)[1]");
            Tap(s, set + "GameSettingItem(Clone)[1]/tglChecked");
            s.WaitFor("dialog.setting.changelang.confirm", 30, d + "DoubleConfirmDialogTemp(Clone)");
            Tap(s, d + "DoubleConfirmDialogTemp(Clone)/btnConfirm");
            // The restart takes longer than a dialog does. The realm screen must show the start
            // button text in French.
            s.WaitFor("lblBtnStartGame [UILabel text=\"Commencer\"]", 60, Dialog + "Empty(Clone)/Content/DefaultRealmDialog(Clone)");
        }
    }

    /// <summary>
    /// Steps a coroutine to its end on the calling thread, ignoring every yielded value, so nothing
    /// is waited on between steps. A routine that never finishes keeps this loop running.
    /// </summary>
    static void Drain(IEnumerator routine)
    {
        while (routine.MoveNext())
        {
        }
    }

    /// <summary>
    /// Sets the persistent data path only when it is unset, to a fresh temporary directory. The
    /// variable is process-wide, so later calls in the same process keep that first directory. The
    /// three GDSMgr phases then run to completion in order: start, load data, finish.
    /// </summary>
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
        // Skill 101 at level 1 carries the price of moving to level 2.
        SkillFinalInfo first = skills.GetSkillFinalInfo(101, 1);
        Assert.Equal(2000, first.skillUpgradeSilverCost);
        Assert.Equal(2, first.skillUpgradeItemCost);
        // At MAX_SKILL_LEVEL there is no next level's row, and the silver cost comes out as 0.
        Assert.Equal(0, skills.GetSkillFinalInfo(101, SkillGDSProxy.MAX_SKILL_LEVEL).skillUpgradeSilverCost);
    }

    // An equipment attribute is the level's value plus, once starred, the star's increase for that attribute.
    [Fact]
    public void EquipmentAttributeAddsTheStarsIncrease()
    {
        LoadTables();
        var formula = new HardcodeGameFormula();
        int attack = (int)EquipmentPropertyType.ATTACK, life = (int)EquipmentPropertyType.LIFE;
        // The first two calls differ in the third argument and in the property. The second and
        // third calls differ only in the last flag, which alone moves life from 105 to 103.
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
        // Both results are compared to three decimal places. The equipment gives 25 and the stone
        // a tenth of it, 2.5, for the same helmet arguments.
        Assert.Equal(25f, equipment.GetEquipmentPercent(1, 1, EquipmentPostion.HELMET), 3);
        Assert.Equal(2.5f, equipment.GetStonePercent(1, 1, EquipmentPostion.HELMET), 3);
    }

    // A settings row aligned against another before either row's Start has set its anchors waits for them, then
    // both take the wider name.
    [Fact]
    public void SettingRowAlignmentWaitsForItsAnchors()
    {
        // Both rows are built without anchors, so the alignment coroutine has nothing to read yet.
        GameSettingItem row = SettingRow(), other = SettingRow();
        IEnumerator align = row.AdjustSelfToBenchmarckCo(other);
        // The first step must yield rather than finish, which shows the coroutine waits while the
        // anchors are unset.
        Assert.True(align.MoveNext());
        foreach (GameSettingItem item in new[] { row, other })
        {
            // The anchors are added to each row's own label objects, as the row's Start would
            // otherwise set them.
            item.nameAnchor = item.lblName.gameObject.AddComponent<GUIAnchor>();
            item.descAnchor = item.lblDesc.gameObject.AddComponent<GUIAnchor>();
        }
        row.nameAnchor.Width = 90;
        other.nameAnchor.Width = 120;
        // With widths 90 and 120, the second step gives the row the wider name, 120.
        align.MoveNext();
        Assert.Equal(120f, row.nameAnchor.Width);
    }

    /// <summary>
    /// Builds a bare settings row on a new GameObject. The two labels sit on separate GameObjects,
    /// and the anchors are left unset.
    /// </summary>
    static GameSettingItem SettingRow()
    {
        var row = new UnityEngine.GameObject("GameSettingItem").AddComponent<GameSettingItem>();
        row.lblName = new UnityEngine.GameObject("lblName").AddComponent<UILabel>();
        row.lblDesc = new UnityEngine.GameObject("lblDesc").AddComponent<UILabel>();
        return row;
    }
}
