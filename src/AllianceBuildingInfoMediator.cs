/*
 * Casts the open parameter to an alliance building and passes it to the dialog's SetData; a
 * parameter of another type arrives as null.
 */
using UnityEngine;

public class AllianceBuildingInfoMediator : Mediator<AllianceBuildingInfoDialog> {
	private AllianceTerritoryView.AllianceBuilding _building;

	public AllianceBuildingInfoMediator() { }

	public override void OnRegister() {
		base.OnRegister();
	}

	public override void OnOpen(object param) {
		base.OnOpen(param);
		_building = param as AllianceTerritoryView.AllianceBuilding;
		this.View.SetData(_building);
	}
}
