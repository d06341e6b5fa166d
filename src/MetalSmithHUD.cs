/*
 * Metal smith HUD shown when the player has reached the equipment unlock level, the equipment
 * proxy reports a fragment notification, and no drag is in progress. Clicking its title opens the
 * equipment dialog.
 */
using UnityEngine;
using proto_structs;

public class MetalSmithHUD : BuildingSingleHUD
{
	public MetalSmithHUD ()
	{
	}
    protected bool externalVisible = true;
    protected bool internalVisible = true;

    public override void Init(object obj){
        base.Init(obj);
        externalVisible = this.gameObject.activeSelf;

        UpdateSelf();
    }

    public override void SetDragging (bool isDragging)
    {
        Visible =  !isDragging;
    }

    public override bool Visible
    {
        get { return externalVisible; }
        set
        {
            externalVisible = value;
            SyncFinalVisible();
        }
    }

    private void SyncFinalVisible()
    {
	    Utils.SetActive(gameObject, externalVisible && internalVisible);
    }

    public override void UpdateSelf(){
        base.UpdateSelf();
        // Below the unlock level the HUD stays hidden whatever the fragment state.
        int playerLevel = (int)App.ProxyMgr.PlayerProxy.player.level;
        if(playerLevel >= GetMetalSmithLevel()){
            internalVisible = App.ProxyMgr.EquipmentProxy.HasFragmentNotify();
        }else{
            internalVisible = false;            
        }
        SyncFinalVisible();
    }
    /// <summary>
    /// Cached unlock level; -1 means it has not been read yet.
    /// </summary>
    private int _equipment_level = -1;
    
    /// <summary>
    /// Reads the "equipment" unlock level once; without that entry it uses 100, which keeps the HUD
    /// hidden for players below level 100.
    /// </summary>
    private int GetMetalSmithLevel(){
        if(_equipment_level == -1)
        {
            if(GDSKit.function_unlock.HasInstance("equipment"))
            {
                int count = GDSKit.function_unlock.GetInstance("equipment").player_level;
                _equipment_level = count;
            }else{
                // it shouldn't go here
                _equipment_level = 100;
            }
        }
        
        return _equipment_level;
    }

    public void OnBtnTitleClicked(){
        // Only Item1 is set, marking the dialog as opened from the smith.
        Tupple<EquipmentDialog.SourceType,string,string>data = new Tupple<EquipmentDialog.SourceType,string,string>();
        data.Item1 = EquipmentDialog.SourceType.FromSmith;
        App.GUIMgr.OpenDialog(GUIDialogId.Equipment,data);
    }
}
