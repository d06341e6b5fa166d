/*
 * Lets the player pick a troop count from 1 to a maximum with a slider or plus/minus buttons, and
 * shows the food cost, time and instant-training rubies for that count. SetData must run first: it
 * stores the limits and troop stats, then calls RefreshTrainingCount, which moves the slider and
 * redraws the labels. Slider drags go through SetTrainingCount instead, and _valueChangedInCode
 * stops the two paths from feeding each other. The train buttons read the count back from the
 * label and pass it to whichever handler is assigned.
 */
using UnityEngine;
using System;

public class TrainingConfirmDialog : GUIDialog
{
	public Action< ulong > trainingHdl;
	public Action< ulong > instanceTrainingHdl;
	
	public Color yesColor;
	public Color noColor;
	
	public UIButton btnTrain;
	public UIButton btnInstant;
	public UILabel lblTrainingCount;
	public UISlider sldTrainingCount;
	public UILabel lblOwnedCount;
	public UILabel lblCost;
	public UILabel lblRuby;
	public UILabel lblTime;
	public UILabel lblOwned;
	public LoadTexture texTroop;
	public UILabel lblTroopName;
	public UILabel lblBtnTrain;
	public UILabel lblBtnInstant;
	public UILabel lblResourceCost;
	public UISprite sprMark;	
	public UIButton btnAdd;
	public UIButton btnSubstract;
	public UILabel lblTitle;

	private int 	_maxCount 		= 0;
	private ulong 	_trainingCount 	= 0;
	private ulong 	_defaultCount 	= 0;
	private ulong 	_ownedRuby 		= 0;
	private GDSKit.troop_stats	_troopStats;
	/// <summary>
	/// This is set while code writes the slider value, so any OnSliderValueChanged call it triggers
	/// does nothing.
	/// </summary>
	private bool 	_valueChangedInCode = false;

	private void Start()
	{
		lblResourceCost.text = DI18n.T("common.require") + ":";
		lblBtnTrain.text = DI18n.T("button.training");
		lblBtnInstant.text = DI18n.T("button.instant_train");
		lblOwned.text = DI18n.T("dialog.troop_own");
		lblTitle.text = DI18n.T("common.train");
	}

	public void SetData(int maxCount, ulong defaultCount, ulong ownedRuby, ulong owned, GDSKit.troop_stats troopStats )
	{
		_maxCount 		= maxCount;
		_defaultCount 	= defaultCount;
		// A default of 0 still starts the selection at 1, the lowest count the slider can give.
		_trainingCount 	= defaultCount > 0 ? defaultCount : 1;
		_ownedRuby 		= ownedRuby;
		_troopStats 	= troopStats;
		
		lblTroopName.text = DI18n.T( "troop." + _troopStats.troop_name + "_" + _troopStats.troop_level + ".name" );		
		lblOwnedCount.text = owned.ToString();
		
		string iconName = troopStats.troop_name.ToLower() + "_" + troopStats.troop_level;
		texTroop.spriteName = iconName;
		
		RefreshTrainingCount();
	}

	private void SetTrainingCount()
	{
		// Maps slider values 0 to 1 onto counts 1 to _maxCount and truncates the result. With
		// _maxCount 11 and a value of 0.5, 1 + 10 * 0.5 gives 6.
		_trainingCount = (ulong)( 1 + ( _maxCount - 1 ) * sldTrainingCount.value );
		RefreshUIDependOnTrainingCount( _trainingCount <= _defaultCount );
	}

	private void RefreshUIDependOnTrainingCount( bool isOK = true )
	{
		lblTrainingCount.text = _trainingCount.ToString();
		
		int ruby = 0;
		if (_troopStats != null)
		{
			sprMark.spriteName = "com_icon_" + ( isOK ? "true": "false");
			sprMark.color = isOK ? yesColor : noColor;
			
			lblCost.text = (_troopStats.need_food * (int)_trainingCount).ToString();
			
			// Uses integer division by 1000 with a floor of 1. For example, need_time 300 and
			// count 2 give 600 / 1000 = 0, which is shown as 1.
			lblTime.text = TimeFormatter.FormatH2M2S2Trim( Mathf.Max( _troopStats.need_time * (int)_trainingCount / 1000, 1), -1);
			
			ruby = App.ProxyMgr.TroopProxy.GetInstantTrainRuby(_troopStats, _trainingCount);
			lblRuby.text = ruby.ToString();
		}

		// Normal training is allowed only up to _defaultCount. Above it the train button is
		// disabled, only instant training remains, and the mark shows the false icon.
		if( _trainingCount > _defaultCount ){
			btnTrain.isEnabled = false;
		}else{
			btnTrain.isEnabled = true;
		}
	}

	public void OnSliderValueChanged()
	{
		if (!_valueChangedInCode) 
		{
			SetTrainingCount();
		}
	}
	
	public void OnTrainClick()
	{
		// do train
		_trainingCount = System.Convert.ToUInt64( lblTrainingCount.text );
		if( trainingHdl != null ) trainingHdl( _trainingCount );
	}
	
	public void OnInstanceTrainClick()
	{
		_trainingCount = System.Convert.ToUInt64( lblTrainingCount.text );
		// do instance training
		if( instanceTrainingHdl != null ) instanceTrainingHdl( _trainingCount );
	}

	public void OnSubstractClick()
	{
		if (_trainingCount > 1)
		{
			_trainingCount--;
			RefreshTrainingCount();
		}
	}

	public void OnAddClick()
	{
		if( _trainingCount < (ulong)_maxCount )
		{
			_trainingCount++;
			RefreshTrainingCount();
		}
	}
	
	/// <summary>
	/// refresh training count according to current count
	/// </summary>
	private void RefreshTrainingCount()
	{
		_valueChangedInCode = true;
		// Writes count / max back to the slider, so 6 of 11 becomes about 0.545.
		sldTrainingCount.value = (float)_trainingCount / _maxCount;
		_valueChangedInCode = false;
		RefreshUIDependOnTrainingCount(_trainingCount <= _defaultCount);
	}
}
