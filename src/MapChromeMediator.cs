
/*
 * Mediator for the map chrome. Its registration only defers to the base.
 */
using Debug = UnityEngine.Debug;

public class MapChromeMediator : Mediator<MapChromeT>
{
    public override void OnRegister()
    {
        base.OnRegister();
    }
};
