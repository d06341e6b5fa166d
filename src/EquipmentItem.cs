/*
 * Drives one equipment slot in a list. Init must run first, because it fetches the UIToggle that
 * IsHighlighted reads and writes. SetData then fills the icon, stars, frame color, lock and
 * equipped markers and the level from an Equipment. It also switches the quality glow on or off,
 * creating the glow object once and reusing it afterwards. The badge properties store a flag and
 * show or hide their sprite to match it. EquipmentCacheData only holds level, star, name keys and
 * property lists, with no behavior of its own.
 */
using UnityEngine;
using System.Collections.Generic;
using proto_structs;

public class EquipmentItem : MonoBehaviour {
	public UISprite spriteEquipIcon;
	public UISprite spriteEquipFrame;
	public UISprite spriteHighlight;
	public GeneralStars stars;
	public UISprite spriteNew;
	public UISprite spriteNotify;
	public UISprite spriteSelected;
	public UISprite spriteLocked;
	public UISprite spriteEquiped;
	public UILabel labelLevel;
	public GameObject levelBg;
    #region 品质外发光
    public GameObject effect_template;
    #endregion
	[HideInInspector] public Equipment Equipment;

	private UIToggle toggle;
	#region 品质外发光
	private GameObject obj_quality_effect;
	#endregion
	private bool isSelected = false;
	private bool isNew = false;
	private bool hasNotify = false;
	private bool showLockState = true;

	public void Init(bool enableHighlight)
	{
		toggle = GetComponent<UIToggle>();
		toggle.enabled = enableHighlight;
		spriteHighlight.gameObject.SetActive(enableHighlight);
	}

	public void SetData(Equipment equipment, bool noLevel = false)
	{
		Equipment = equipment;
		spriteEquipIcon.spriteName = EquipmentProxy.GetEquipmentIconName(equipment.quality, equipment.position);
		stars.SetData(equipment.star);
		spriteEquipFrame.color = Utils.getQualityColor(equipment.quality);
		SetEffectData(equipment.quality);
		// The lock icon shows only when the item is locked and ShowLockState allows it; the
		// ShowLockState setter reapplies this same rule.
		spriteLocked.gameObject.SetActive(equipment.isLock && showLockState);
		// Any non-empty equipedOn value marks the item as worn.
		spriteEquiped.gameObject.SetActive(!string.IsNullOrEmpty(equipment.equipedOn));

		// With noLevel the level background is hidden and the stars shift left to x 23 instead of
		// 53; in both cases the notify badge is cleared.
		if (noLevel) {
            levelBg.SetActive(false);
			stars.transform.localPosition = new Vector3(23f, -133f, 0);
		} else {
            levelBg.SetActive(true);
			labelLevel.text = equipment.level.ToString();
			stars.transform.localPosition = new Vector3(53f, -133f, 0);
		}
		HasNotify = false;
	}

	public bool IsHighlighted
	{
		set
		{
			toggle.value = value;
		}
		get
		{
			return toggle.value;
		}
	}

	public bool IsSelected
	{
		set
		{
			isSelected = value;
			spriteSelected.gameObject.SetActive(isSelected);
		}
		get
		{
			return isSelected;
		}
	}

	public bool IsNew
	{
		set
		{
			isNew = value;
			spriteNew.gameObject.SetActive(isNew);
		}
		get
		{
			return isNew;
		}
	}

	public bool HasNotify
	{
		set
		{
			hasNotify = value;
			spriteNotify.gameObject.SetActive(hasNotify);
		}
		get
		{
			return hasNotify;
		}
	}

	public bool ShowLockState
	{
		set
		{
			showLockState = value;
			// This guard lets ShowLockState be set before SetData; the stored flag is then applied
			// on the next SetData.
			if (Equipment != null)
			{
				spriteLocked.gameObject.SetActive(Equipment.isLock && showLockState);
            }
		}
		get
		{
			return showLockState;
		}
	}

	/// <summary>
	/// Only drops the Equipment reference; the sprites and the glow object keep their current
	/// state.
	/// </summary>
	public void Dispose() {
		Equipment = null;
	}

	#region 品质外发光
	/// <summary>
	/// For quality 3 and up, the glow is created from effect_template on first need, placed under
	/// this item, activated, and every mesh vertex is tinted with the quality color; below 3 an
	/// existing glow is only deactivated.
	/// </summary>
	void SetEffectData(int quality) {
		if (quality >= 3) {
			//大于等于3的时候激活外发光
			if (!obj_quality_effect) {
				obj_quality_effect = GameObject.Instantiate(effect_template) as GameObject;
				Utils.AddChild(gameObject,obj_quality_effect, true, true);
				obj_quality_effect.transform.localScale = Vector3.one;
				obj_quality_effect.transform.localPosition = new Vector3 (85f, -86f, 0);
			}
			Utils.SetActive(obj_quality_effect,true);
			//遍历所有子物体修改它的颜色
			MeshFilter[] filters = obj_quality_effect.transform.GetComponentsInChildren<MeshFilter>();
			foreach (MeshFilter mf in filters) {
				// In Unity, MeshFilter.mesh returns a per-filter instance, so the tint stays on
				// this item.
				Mesh mesh = mf.mesh;
				List<Color> cs = new List<Color>();
				for (int i = 0; i < mesh.vertexCount; i++) {
					cs.Add(Utils.getQualityColor(quality));
				}
				mesh.colors = cs.ToArray();
			}
		} else {
			//小于3的时候关闭外发光
			if (obj_quality_effect) {
				Utils.SetActive(obj_quality_effect,false);
			}
		}
	}
	#endregion
}
public class EquipmentCacheData
{
	#region 装备基础属性
	public class EquipmentBasePropertyCache 
	{
		public EquipmentPropertyType type;
		public int value;
	}
	#endregion

	#region 装备特效 
	public class EquipmentSpecialBuffCache
	{
		public string desc;            
        public int valueType;
        public float value;
    }
	#endregion

	public int level;
	public int star;

	public string nameKey;
	public string prefixKey;

	// 根属性
	public EquipmentBasePropertyCache basePropertie;
	// 随机属性
	public List<EquipmentBasePropertyCache> randomProperties;
	// 特殊属性
	public List<EquipmentSpecialBuffCache> specialBuffs; 
}
