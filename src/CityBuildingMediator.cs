/// <summary>
/// Mediator for CityBuilding that keeps the slot id given on open; the open parameter must be a
/// boxed uint for the cast.
/// </summary>
public class CityBuildingMediator : Mediator<CityBuilding>
{
    public uint slotId;
    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnOpen(object param)
    {
        base.OnOpen(param);
        slotId = (uint) param;
    }
}
