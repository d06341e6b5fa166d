using UnityEngine;

/// <summary>
/// Keeps the resource menu showing the city's food, silver and wood against their capacities. The
/// amounts are filled at registration; later changes scroll to the new amounts.
/// </summary>
public class ResourceMenuMediator : Mediator<ResourceMenu>
{
    public override void OnRegister()
    {
        base.OnRegister();
        AddListener(EventId.CityReceived, OnCityResourceUpdate);
        Refresh(false);
    }

    private void OnCityResourceUpdate(object param)
    {
        Refresh(true);
    }

    private void Refresh(bool needAnimation)
    {
        CityProxy city = App.ProxyMgr.CityProxy;
        View.SetData(city.GetResourceCapacity(CityProxy.ResType.FOOD), city.GetResource(CityProxy.ResType.FOOD),
            city.GetResourceCapacity(CityProxy.ResType.SILVER), city.GetResource(CityProxy.ResType.SILVER),
            city.GetResourceCapacity(CityProxy.ResType.WOOD), city.GetResource(CityProxy.ResType.WOOD), needAnimation);
    }
}
