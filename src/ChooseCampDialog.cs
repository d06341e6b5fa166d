/*
 * Drives a camp picker. Init wires four signpost buttons to OnCampSelect with camp values 0 to 3,
 * and wires one more button to OnRandomCampSelect. Each pick shows the detail panel, moves the
 * highlight, sets the icon and texts from the camp number, and stores the choice in select_Camp_
 * and is_random_. A fixed camp loads a spine model asynchronously and records its prefab name so
 * Dispose can unload it. The random pick removes that model and shows a static random spine
 * instead. OnCampSelectConfirm passes the stored choice to confirmHandler; if nothing was picked,
 * that is false and camp value 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChooseCampDialog : GUIDialog
{
	/// <summary>
	/// When is_random is true, camp still holds the last fixed camp picked, or the default, and not
	/// a chosen one.
	/// </summary>
	public delegate void CampSelectconfirmHandler(bool is_random, proto_structs.CampType camp);

	public UILabel title_;
	public List<GameObject> signpost_button_;
	public List<GameObject> signpost_hightLight_;
	public GameObject signpost_random_button_;
	public UILabel signpost_random_desc_;
	public GameObject signpost_random_hightLight_;
	public GameObject detail_root_;
	public UILabel detail_name_;
	public UILabel detail_desc_;
	public UISprite camp_icon_;
	public Transform spine_root_;
	public GameObject random_spine_;
	public UILabel btn_confirm_name_;
	private proto_structs.CampType select_Camp_;
	private bool is_random_;
	private GameObject spine_;
	public ChooseCampDialog.CampSelectconfirmHandler confirmHandler;
	/// <summary>
	/// Prefab names attached so far, each stored once, so Dispose unloads every loaded spine a
	/// single time.
	/// </summary>
	private List<string> spine_name_ = new List<string>();

	public void Init()
	{
		this.detail_root_.SetActive(false);
		this.title_.text = DI18n.T("dialog.campselect.title");
		this.btn_confirm_name_.text = DI18n.T("button.joincamp");
		for (int i = 0; i < 4; i++)
		{
			this.signpost_hightLight_[i].SetActive(false);
			// Copied into a local on each pass so each click closure keeps its own camp value
			// instead of sharing the loop counter.
			proto_structs.CampType camp = (proto_structs.CampType)i;
			UIEventListener.Get(this.signpost_button_[i]).onClick = delegate(GameObject go)
			{
				this.OnCampSelect(camp);
			};
		}
		this.signpost_random_desc_.text = DI18n.T("dialog.random_camp.desc");
		UIEventListener.Get(this.signpost_random_button_).onClick = new UIEventListener.VoidDelegate(this.OnRandomCampSelect);
	}

	public void Dispose()
	{
		for (int i = 0; i < this.spine_name_.Count; i++)
		{
			App.ResMgr.Unload(this.spine_name_[i], typeof(GameObject));
		}
	}

	public void OnCampSelect(proto_structs.CampType camp)
	{
		// The numeric camp value picks the sprite, the spine prefab, the anchor child and the text
		// keys. For example, camp 2 gives login_camp2, npc_fte_0_2 and trCamp_2.
		int num = (int)camp;
		string arg = num.ToString();
		this.detail_root_.SetActive(true);
		this.random_spine_.SetActive(false);
		this.select_Camp_ = camp;
		this.is_random_ = false;
		this.camp_icon_.spriteName = "login_camp" + arg;
		// The previous model is destroyed before the new one is attached, so only one model shows
		// at a time.
		if (this.spine_ != null)
		{
			UnityEngine.Object.DestroyImmediate(this.spine_);
			this.spine_ = null;
		}
		string spinePrefabName = "npc_fte_0_" + arg;
		Utils.AttachSpine(this, this.spine_root_.FindChild("trCamp_" + arg), spinePrefabName, delegate(GameObject obj)
		{
			// The name is recorded even when obj is null, so Dispose still unloads that prefab.
			if (obj != null)
			{
				this.spine_ = obj;
			}
			if (!this.spine_name_.Contains(spinePrefabName))
			{
				this.spine_name_.Add(spinePrefabName);
			}
		}, true, 5, true);
		this.detail_name_.text = DI18n.T("common.camp" + arg);
		this.detail_desc_.text = DI18n.T("dialog.campselect.campdesc" + arg);
		this.signpost_random_hightLight_.SetActive(false);
		for (int i = 0; i < this.signpost_hightLight_.Count; i++)
		{
			if (i == num)
			{
				this.signpost_hightLight_[i].SetActive(true);
			}
			else
			{
				this.signpost_hightLight_[i].SetActive(false);
			}
		}
	}

	public void OnRandomCampSelect(GameObject go)
	{
		this.detail_root_.SetActive(true);
		this.is_random_ = true;
		this.random_spine_.SetActive(true);
		if (this.spine_ != null)
		{
			UnityEngine.Object.DestroyImmediate(this.spine_);
			this.spine_ = null;
		}
		// Index 4 comes after the four fixed camps and keys the random texts and icon.
		// select_Camp_ keeps its previous value.
		this.detail_name_.text = DI18n.T("common.camp4");
		this.detail_desc_.text = DI18n.T("dialog.campselect.campdesc4");
		this.signpost_random_hightLight_.SetActive(true);
		for (int i = 0; i < this.signpost_hightLight_.Count; i++)
		{
			this.signpost_hightLight_[i].SetActive(false);
		}
		this.camp_icon_.spriteName = "login_camp4";
	}

	public void OnCampSelectConfirm()
	{
		if (this.confirmHandler != null)
		{
			this.confirmHandler(this.is_random_, this.select_Camp_);
		}
	}
}
