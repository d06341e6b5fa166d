using proto_structs;

/// <summary>
/// Shows the city-attacked icon in the city scenes while a march fights at the city (where the
/// quest menu steps aside), and opens that march's details on click.
/// </summary>
public class CityAttackedMenuMediator : Mediator<CityAttackedMenu>
{
    public override void OnRegister()
    {
        base.OnRegister();
        View.hdlClicked = OnClicked;
        AddListener(EventId.AttackerMarchesReceived, OnRefresh);
        AddListener(EventId.SceneSwitched, OnRefresh);
        OnRefresh(null);
    }

    /// <summary>
    /// The reverse of QuestMenuMediator.ShowQuestMenu within the city scenes.
    /// </summary>
    public static bool ShowCityAttackerMenu()
    {
        return (App.SceneMgr.CurrentSceneId == SceneId.scn_city ||
                App.SceneMgr.CurrentSceneId == SceneId.scn_outer_city) &&
               App.ProxyMgr.MarchProxy.HasCityAttackers();
    }

    void OnRefresh(object param)
    {
        Utils.SetActive(View.gameObject, ShowCityAttackerMenu());
    }

    void OnClicked()
    {
        var city = App.ProxyMgr.CityProxy.city.Coord();
        foreach (var pair in App.ProxyMgr.MarchProxy.AttackerMarches)
        {
            MarchInfo march = pair.Value.MarchInfo;
            if (march.marchStatus == MarchStatus.MARCH_STATUS_BATTLE && march.to.x == city.x && march.to.y == city.y)
            {
                App.GUIMgr.OpenDialog(GUIDialogId.AttackersDetail, march);
                return;
            }
        }
    }
}
