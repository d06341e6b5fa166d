using System;
using System.IO;
using System.Linq;
using Xunit;

[Collection("GameServer")]
public class CityStartTests
{
    // An existing account logs in to the city: the chrome shows its name, level and resources from the login pushes; the
    // resource button collects what the farm grew (H_GATHER_RES_ALL pushes the city before its RC).
    // After the server drops the connection, the client reconnects and logs in again on its own.
    [Fact]
    public void ExistingAccountEntersTheCityAndLogsInAgainAfterADrop()
    {
        using (var session = new GameSession())
        {
            string city = session.LogIn();
            Assert.Contains("lblLevel [UILabel text=\"3\"]", city);
            Assert.Contains("lblSource [UILabel text=\"12000\"]", city);
            Assert.Contains("lblRuby [UILabel text=\"500\"]", city);
            Assert.Contains("building_fortress_1_1(Clone)", city);
            session.Type("wait 1");
            session.Type("tap GUIMgr(Clone)/uiContainer/MainChrome(Clone)/MapMenu(Clone)/btnResource");
            session.WaitFor("lblSource [UILabel text=\"12120\"]", 20, "GUIMgr(Clone)/uiContainer/MainChrome(Clone)");

            session.Server("drop");
            for (int i = 0; i < 60 && Count(session.ServerOutput, "H_USER_LOGIN") < 2; i++) System.Threading.Thread.Sleep(1000);
            Assert.Equal(2, Count(session.ServerOutput, "H_USER_LOGIN"));
            session.WaitFor("lblTitle [UILabel text=\"Tester\"]");
        }
    }

    // Pushed building lists refresh the city: each slot keeps one building, and the farm that went up a level shows it;
    // once the city is left for the map, its buildings' mediators are gone with it and the log shows no exception.
    [Fact]
    public void ARefreshedCityKeepsOneBuildingASlot()
    {
        string root = Path.GetDirectoryName(typeof(CityStartTests).Assembly.Location);
        while (!File.Exists(Path.Combine(root, "Game.csproj"))) root = Path.GetDirectoryName(root);
        string login = File.ReadLines(Path.Combine(root, "stubs", "GameServer", "account.json")).First(l => l.Contains("\"BUILDING_LIST\""));
        int start = login.IndexOf("{\"buildingList\"");
        string list = "push BUILDING_LIST " + login.Substring(start, login.LastIndexOf('}') - start);
        using (var session = new GameSession())
        {
            session.LogIn();
            session.Server(list);
            session.Type("wait 1");
            session.Server(list.Replace("\"farm\", \"level\": 2", "\"farm\", \"level\": 3"));
            session.WaitFor("lblLevel [TextMesh text=\"3\"]", 20, "CityView/BuildingsRoot/Slot_19");
            string slots = session.Show("CityView/BuildingsRoot");
            foreach (string slot in slots.Split("Slot_").Skip(1))
                Assert.True(Count(slot, "(Clone) [CityBuilding") <= 1, "Slot_" + slot);
            session.Type("tap GUIMgr(Clone)/uiContainer/MainChrome(Clone)/MapMenu(Clone)/btnSwitchSceneMap");
            session.WaitFor("MapTileCityShell", 60, "MapView/Lod0");
            session.Type("wait 3");
            session.Show();
            Assert.DoesNotContain("[Exception]", session.Log);
        }
    }

    // With the server gone the re-login fails: the restart confirm shows, and its tap restarts the game from the
    // loading scene. In the city the back key quits through the platform's exit.
    [Fact]
    public void FailedReloginShowsTheRestartConfirmAndTheBackKeyQuits()
    {
        using (var session = new GameSession())
        {
            session.LogIn();
            session.StopServer();
            string confirm = session.WaitFor("lblConfirm [UILabel text=\"Poor connection. Please try again.\"]");
            Assert.Contains("StreamConfirm(Clone)", confirm);
            session.Type("tap GUIMgr(Clone)/uiContainer/StreamConfirm(Clone)/btnConfirm");
            session.WaitFor("lblConfirm [UILabel text=\"Poor connection. Tap to retry.");
        }
        using (var session = new GameSession())
        {
            session.LogIn();
            session.Type("key Escape");
            for (int i = 0; i < 20 && !session.Output.Contains("Player: quit after"); i++) System.Threading.Thread.Sleep(500);
            Assert.Contains("Player: quit after", session.Output);
        }
    }

    // The resource sync downloads a file whose md5 the server gives anew; unchanged files are not downloaded. The start
    // loads the locale before the sync, so the next start reads the downloaded one.
    [Fact]
    public void AChangedLocaleFileIsDownloadedAndShown()
    {
        string served = Path.Combine(Path.GetTempPath(), "served-" + Guid.NewGuid().ToString("N"));
        string packaged = Path.GetDirectoryName(typeof(CityStartTests).Assembly.Location);
        while (!Directory.Exists(Path.Combine(packaged, "Assets"))) packaged = Path.GetDirectoryName(packaged);
        packaged = Path.Combine(packaged, "Assets", "StreamingAssets", "NewFileSystem");
        foreach (string f in Directory.GetFiles(packaged, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(served, Path.GetRelativePath(packaged, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to);
        }
        string locale = Path.Combine(served, "Data", "Locale", "EN.json");
        File.WriteAllText(locale, File.ReadAllText(locale).TrimEnd().TrimEnd('}').TrimEnd() + ",\n \"button.worldmap\": \"World Map\"\n}\n");
        using (var session = new GameSession(servedFiles: served))
        {
            Assert.Contains("title [UILabel text=\"button.worldmap\"]", session.LogIn());
            string downloaded = Path.Combine(session.Persistent, "NewFileSystem", "Server");
            Assert.True(File.Exists(Path.Combine(downloaded, "Locale", "EN.json")));
            Assert.Empty(Directory.GetFiles(Path.Combine(downloaded, "GDS")));
            session.Restart();
            Assert.Contains("title [UILabel text=\"World Map\"]", session.LogIn());
        }
        Directory.Delete(served, true);
    }

    // A new device goes into the first-time tutorial: its camp screen, the narration (a tap on the tutorial's mask
    // goes on), then the city it plays offline and the tutorial's battle there with its battle UI; then the zombies,
    // whose gift box a touch picks up (the mask keeps a touch on the fortress from the city), and the first PvE on the
    // map: the own city's Enter goes on to its talk and back to the map, the PvE's attack to its squad dialog and
    // battle; back in the city quest 1 is claimed with its general (its toasters wait for a slow tap) and the resource
    // bar shows the reward, and the lucky draw draws free and shows the draw. The farm is built (the bar shows its
    // cost, slot 1 keeps one fortress), infantry trained in the camp, the second PvE won; the account is made on the
    // server and the online city shows it; a second start logs the same account in. The tutorial's music plays from the
    // camp screen on.
    [Fact]
    public void ANewAccountStartsTheTutorialInTheCity()
    {
        const string content = "tap GUIMgr(Clone)/uiContainer/DialogMask(Clone)/DialogTemplate_Empty(Clone)/Content/";
        const string fte = "GUIMgr(Clone)/uiContainer/FTEMask(Clone)/";
        const string chrome = "GUIMgr(Clone)/uiContainer/MainChrome(Clone)/";
        const string dialog = "GUIMgr(Clone)/uiContainer/DialogMask(Clone)/";
        const string draw = "GUIMgr(Clone)/uiContainer/LuckyDrawLayout/";
        using (var session = new GameSession(existingAccount: false))
        {
            // Once the text shows at the path, a second later the tap.
            void WaitAndTap(string text, int seconds, string at, string tap)
            {
                session.WaitFor(text, seconds, at);
                session.Type("wait 1");
                session.Type("tap " + tap);
            }
            // A PvE on the map: the own city's Enter, its talk and back to the map, the PvE's attack, its squad
            // dialog and the battle won; the result dialog's mask goes on.
            void Pve()
            {
                session.Type("wait 3");
                session.Type("touch MapView/Lod0/SubMapView_3_15/MapTileCityShell");
                session.WaitFor("button.enter [GUIAnchor; CityInfoMenuItem; UIEventListener; FTETrigger]", 20);
                session.Type("tap " + chrome + "CityInfoMenu(Clone)/subViewContent/MapCityInfoView(Clone)/menuGo/button.enter");
                session.WaitFor("FTE_DIALOG_MAGICARMY", 20, fte + "words0");
                session.WaitFor("MapTileCityShell", 40, "MapView/Lod0");
                session.Type("wait 2");
                session.Type("touch 640 360");
                session.WaitFor("button.attack [GUIAnchor; CityInfoMenuItem; UIEventListener; FTETrigger]", 20, chrome + "CityInfoMenu(Clone)");
                session.Type("tap " + chrome + "CityInfoMenu(Clone)/subViewContent/MapPVESpaceInfoView(Clone)/menuGo/button.attack");
                session.WaitFor("btnAttack [UIButton; FTETrigger]", 20, dialog);
                // The attack takes a tap once the tutorial has swapped the squads and focuses it.
                for (int i = 0; i < 20 && session.Show(dialog).Contains("PVESquadInfoDialog(Clone)"); i++)
                {
                    session.Type("tap " + dialog + "DialogTemplate_FadeInAndOut(Clone)/Content/PVESquadInfoDialog(Clone)/btnAttack");
                    session.Type("wait 1");
                }
                WaitAndTap("resultTitleWin [UILabel text=\"common.win\"", 200, dialog, dialog + "mask");
            }
            session.WaitFor("DefaultRealmDialog(Clone)");
            session.Type(content + "DefaultRealmDialog(Clone)/btnStartGame");
            session.WaitFor("title_ [UILabel text=\"Choose Your Camp\"]");
            Assert.Contains("AudioSource clip=bgm_fte", session.Show("Main/SoundMgr"));
            session.Type(content + "ChooseCampDialog(Clone)/signpost_button_1");
            session.WaitFor("detail_name_ [UILabel text=\"Camp 1\"]");
            session.Type("wait 1");
            session.Type(content + "ChooseCampDialog(Clone)/detail_root_/btnConfirm");
            session.WaitFor("Camp 1", path: fte + "narrationWords");
            session.Type("tap " + fte + "fteCollider");
            string city = session.WaitFor("BattleUI(Clone) [UIPanel; BattleUIView; BattleUIMediator]");
            Assert.Contains("FTEModule [FTEModule]", city);
            Assert.Contains("CityView [SceneCameraMgr; CityView; CityMediator]", city);
            session.WaitFor("ZombieChest [BoxCollider; ZombieChest]", 60, "ZombieManagerFTE");
            // The tutorial's mask takes a touch on the fortress: its info does not open under it.
            session.Type("touch CityView/BuildingsRoot/Slot_1/building_fortress_1_1(Clone)");
            session.Type("wait 1");
            Assert.DoesNotContain("BaseBuildingInfoView(Clone)", session.Show(chrome));
            session.Type("touch ZombieManagerFTE/chest_root/ZombieChest");
            session.WaitFor("MapView [MapView; MapMediator]", 30);
            Pve();
            session.WaitFor("btnClaim [UIButton; UIEventListener; FTETrigger]", 60, chrome + "QuestMenu(Clone)");
            // The claim takes a tap once the tutorial focuses it (the mask refuses it before).
            for (int i = 0; i < 15 && !session.Show("GUIMgr(Clone)").Contains("RewardToaster"); i++)
            {
                session.Type("tap " + chrome + "QuestMenu(Clone)/btnClaim");
                session.Type("wait 1");
            }
            // The reward's toaster waits for a slow player's tap.
            session.Type("wait 8");
            session.Type("tap " + fte + "fteCollider");
            session.WaitFor("GainGeneralToaster", 20, "GUIMgr(Clone)");
            session.Type("tap " + fte + "fteCollider");
            session.Type("wait 3");
            // The resource bar shows quest 1's reward.
            string bar = session.WaitFor("lblSource [UILabel text=\"1500\"]", 10, chrome + "ResourceMenu(Clone)");
            Assert.Equal(3, Count(bar, "lblSource [UILabel text=\"1500\"]"));
            session.Type("tap " + fte + "fteCollider");
            WaitAndTap("fte.dialog.event22", 20, fte + "words0", fte + "fteCollider");
            WaitAndTap("btn [UIButton; UIEventListener; FTETrigger]", 20, draw, draw + "list/item2/btn");
            // The free draw shows as an online draw does.
            session.WaitFor("lblInfo [UILabel text=\"draws 1\"]", 20, draw + "list/item2");
            WaitAndTap("fte.dialog.event23", 20, fte + "words0", fte + "fteCollider");
            WaitAndTap("btnClose", 20, draw, draw + "btnClose");
            session.Type("wait 4");
            session.Type("tap " + fte + "fteCollider");
            session.WaitFor("btnBuild [UIButton; FTETrigger]", 30, dialog);
            session.Type("wait 1");
            string detail = dialog + "DialogTemplate_FadeInAndOut(Clone)/Content/BuildingDetailDialog(Clone)/";
            session.Type("tap " + detail + "btnBuild");
            WaitAndTap("btnFreeSpeedUp [UIButton; FTETrigger]", 20, detail, detail + "btnFreeSpeedUp");
            // The farm is built with the free speed-up, beside the infantry camp the training step goes to.
            Assert.Contains("building_infantrycamp_1_1(Clone)", session.WaitFor("building_farm_1_1(Clone)", 30, "CityView/BuildingsRoot"));
            // The resource bar shows the farm's cost taken; the city's refreshes leave slot 1 its one fortress.
            bar = session.WaitFor("lblSource [UILabel text=\"1450\"]", 10, chrome + "ResourceMenu(Clone)");
            Assert.Equal(2, Count(bar, "lblSource [UILabel text=\"1400\"]"));
            Assert.Equal(1, Count(session.Show("CityView/BuildingsRoot/Slot_1"), "building_fortress_1_1(Clone)"));
            // A tap on the mask clicks the camp once the farm's step is over; its Train opens the training. The tutorial
            // refuses taps until its arrow points at the button (a second after the camp's click, in game time).
            string menu = chrome + "CityInfoMenu(Clone)/subViewContent/BaseBuildingInfoView(Clone)/BasicBuildingInfoView(Clone)/menuGo/";
            for (int i = 0; i < 15 && !session.Show(menu).Contains("button.train"); i++)
            {
                session.Type("tap " + fte + "fteCollider");
                session.Type("wait 1");
            }
            WaitAndTap("texArrow", 20, fte, menu + "button.train");
            string training = chrome + "EventMenuClick(Clone)/subViewContent/TroopTrainingView(Clone)/";
            Assert.Contains("lblTrainingCount [UILabel text=\"6\"]", session.WaitFor("btnTrain [UIButton; FTETrigger]", 20, training));
            WaitAndTap("texArrow", 20, fte, training + "btnTrain");
            session.WaitFor("fte.dialog.event18", 20, fte + "words2");
            // The second PvE, then the account is made on the server and logged in to the city.
            session.WaitFor("MapTileCityShell", 60, "MapView/Lod0");
            Pve();
            session.WaitFor("lblTitle [UILabel text=\"user-", 60, chrome + "PlayerInfoMenu(Clone)");
            Assert.Contains("H_CREATE_USER", session.ServerOutput);
            Assert.DoesNotContain("FTEMask(Clone)", session.Show("GUIMgr(Clone)/uiContainer"));
            // A second start logs the same account in.
            session.Restart();
            session.WaitFor("DefaultRealmDialog(Clone)");
            session.Type(content + "DefaultRealmDialog(Clone)/btnStartGame");
            session.WaitFor("lblTitle [UILabel text=\"user-", 60, chrome + "PlayerInfoMenu(Clone)");
            Assert.Contains("H_USER_LOGIN", session.ServerOutput);
        }
    }

    static int Count(string text, string part)
    {
        int n = 0;
        for (int i = text.IndexOf(part); i >= 0; i = text.IndexOf(part, i + 1)) n++;
        return n;
    }
}
