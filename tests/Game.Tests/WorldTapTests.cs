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
}
