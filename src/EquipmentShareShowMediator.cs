using UnityEngine;

/// <summary>
/// Shows the shared equipment (the param) in the detail panel in its share form, which computes
/// the figures from the equipment itself since it is not the player's.
/// </summary>
public class EquipmentShareShowMediator : Mediator<EquipmentShareShowDialog>
{
    const string DETAIL_PREFAB = "EquipmentDetail";

    proto_structs.Equipment _equipment;
    bool _loaded;

    public override void OnOpen(object param)
    {
        _equipment = param as proto_structs.Equipment;
        App.ResMgr.Load<GameObject>(DETAIL_PREFAB, prefab =>
        {
            if (View == null)
            {
                App.ResMgr.Unload(DETAIL_PREFAB, typeof(GameObject));
                return;
            }
            _loaded = true;
            View.SetDetail(GameObject.Instantiate(prefab) as GameObject);
            if (_equipment != null)
            {
                View.detailView.SetData(_equipment, EquipmentDetail.ShowType.Share, EquipmentDetail.BackGroundType.One);
            }
        }, error =>
        {
            Debug.LogError(error);
        });
    }

    public override void OnRemove()
    {
        if (View != null && View.detailView != null)
        {
            View.detailView.Dispose();
        }
        if (_loaded)
        {
            App.ResMgr.Unload(DETAIL_PREFAB, typeof(GameObject));
            _loaded = false;
        }
        base.OnRemove();
    }
}
