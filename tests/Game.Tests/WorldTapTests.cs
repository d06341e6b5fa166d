using System.Text.RegularExpressions;
using Xunit;

// Taps on the 3D scene: the Player's touch goes through Input and Physics to the game's own gesture and hit code.
[Collection("GameServer")]
public class WorldTapTests
{
    // A building in the city takes the finger (CityViewInteractive's click, BuildingManager's hit) and opens its info.
    [Fact]
    public void TouchingABuildingOpensItsInfo()
    {
        const string Info = "GUIMgr(Clone)/uiContainer/MainChrome(Clone)/CityInfoMenu(Clone)";
        using (var s = new GameSession())
        {
            s.LogIn();
            Assert.DoesNotContain("BaseBuildingInfoView", s.Show(Info));
            s.Type("touch CityView/BuildingsRoot/Slot_19/building_farm_1_1(Clone)");
            string info = s.WaitFor("lblName [UILabel text=\"Farm\"]", 20, Info);
            Assert.Contains("button.upgrade", info);
        }
    }

    // A drag on the map (MapView's drag gesture) moves it: another tile is in the middle and the blocks around are asked for.
    [Fact]
    public void DraggingTheMapMovesItAndAsksForTheBlocksAround()
    {
        const string Chrome = "GUIMgr(Clone)/uiContainer/MainChrome(Clone)/";
        using (var s = new GameSession())
        {
            s.LogIn();
            s.Type("tap " + Chrome + "MapMenu(Clone)/btnSwitchSceneMap");
            s.WaitFor("MapTileResourceShell", 60, "MapView/Lod0");
            string at = Regex.Match(s.Show(Chrome + "MapCoordMenu(Clone)"), "lblCoord .*").Value;
            int asked = Regex.Matches(s.ServerOutput, "H_GET_MAP").Count;
            s.Type("drag 900 360 300 360");
            s.Type("wait 2");
            Assert.DoesNotContain(at, s.WaitFor("lblCoord", 20, Chrome + "MapCoordMenu(Clone)"));
            Assert.True(Regex.Matches(s.ServerOutput, "H_GET_MAP").Count > asked);
        }
    }
}
