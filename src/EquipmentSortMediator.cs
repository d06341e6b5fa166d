using UnityEngine;
using System.Collections.Generic;

public class EquipmentSortMediator : Mediator<EquipmentSortDialog>
{
	private EquipmentProxy	proxy;
	
	public EquipmentSortMediator()
	{
	}
	
	#region Mediator implementation
	
	/// <summary>
	/// Called when registerring the Mediator.
	/// </summary>
	public override void OnRegister ()
	{
		base.OnRegister ();
		
		this.proxy = App.ProxyMgr.EquipmentProxy;
	}
	
	/// <summary>
	/// Called when opening a view to initialize it.
	/// </summary>
	public override void OnOpen (object param)
	{
		base.OnOpen (param);

		this.View.CallbackSort = this.OnSort;
		this.View.Init();
		
		// Relies on OnRegister having set proxy before the dialog opens.
		List<EquipmentSorting> sortings = this.proxy.LoadSorting();
		this.View.SetData(sortings);
	}
	
	/// <summary>
	/// Called when a mediator is being removed from the registry.
	/// </summary>
	public override void OnRemove ()
	{
		base.OnRemove ();
		this.View.Dispose();
	}

	private void OnSort()
	{
		this.proxy.SortEquipmentList(View.SelectedSortingList);
		// Saving the same selection makes the next open show the order just applied.
		this.proxy.SaveSorting(View.SelectedSortingList);

		// Posted only after sorting and saving, so listeners see the reordered list.
		App.EventMgr.Post(EventId.EquipmentListUpdated, null);
	}
	
	#endregion
}
