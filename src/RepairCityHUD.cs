/// <summary>
/// HUD icon over a building that shows only while the city is damaged and opens the city defense
/// dialog when tapped. Visibility combines an external flag, set through Visible and by dragging,
/// with an internal flag taken from the city's damage state. Both must be true, and the icon is
/// always hidden during FTE or when SuppressHUD is set.
/// </summary>
public class RepairCityHUD:BuildingSingleHUD
{
    protected bool externalVisible = true;
    protected bool internalVisible = true;

    public override void Init(object obj)
    {
        base.Init(obj);
        if (AppEnv.IsFTE || AppEnv.SuppressHUD)
        {
            Utils.SetActive(gameObject, false);
        }
        // The external flag starts from the object's active state, read after the FTE/SuppressHUD
        // hide above.
        externalVisible = gameObject.activeSelf;
        UpdateSelf();
    }

    public override void SetDragging(bool isDragging)
    {
        // Hidden while dragging, and kept hidden at any time while AppEnv.IsPublication is true.
        Visible = !isDragging && !AppEnv.IsPublication;
    }

    public override bool Visible
    {
        get
        {
            return externalVisible;
        }
        set
        {
            externalVisible = value;
            SyncFinalVisible();
        }
    }

    private void SyncFinalVisible()
    {
        Utils.SetActive(gameObject, internalVisible && externalVisible && !AppEnv.IsFTE && !AppEnv.SuppressHUD);
    }

    public override void UpdateSelf()
    {
        base.UpdateSelf();
        if (AppEnv.IsFTE || AppEnv.SuppressHUD)
        {
            Utils.SetActive(gameObject, false);
            return;
        }
        internalVisible = App.ProxyMgr.CityProxy.IsCityDemaged();
        SyncFinalVisible();
    }

    public void OnRepairIconClick()
    {
        App.GUIMgr.OpenDialog(GUIDialogId.CityDefense, null, null, null, GUIMgr.GUIDialogWaitOption.Inherited);
    }
}
