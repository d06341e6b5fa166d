using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// UI框架
/// A UI Chrome is a frame which attaches with layout and other concernning components, so it can be changed easily in the game.
/// The ChromeIconsMenus is where it put none-overlapped icons.
/// </summary>
public abstract class Chrome: GUIView
{
	/// <summary>
	/// Offset that ChromeIconsMenuWithPanelOrder adds to its panels' sorting order while a menu is
	/// active. Panels already at or above this value are left as they are.
	/// </summary>
	public const int MAX_PRI = 1500;
	public enum ChromeType
	{
		MainChrome,
		MapChrome
	}

	/// <summary>
	/// 框架信息类
	/// </summary>
	public class ChromeInfo
	{
		public Type classType;
		public Type mediatorType;
		public string prefabName;

		public ChromeInfo(Type classType, Type mediatorType, string prefabName)
		{
			this.classType = classType;
			this.mediatorType = mediatorType;
			this.prefabName = prefabName;
		}
	}

	/// <summary>
	/// Each ChromeType needs an entry here. The three getters below index the map directly, so a
	/// type without an entry throws KeyNotFoundException.
	/// </summary>
	public static Dictionary<ChromeType, ChromeInfo> chromeTypeMap = new Dictionary<ChromeType, ChromeInfo>
	{
		{ChromeType.MainChrome, new ChromeInfo(typeof(MainChrome), typeof(MainChromeMediator), "MainChrome")},
		{ChromeType.MapChrome, new ChromeInfo(typeof(MapChromeT), typeof(MapChromeMediator), "MapChrome")},
	};

	public static Type GetClassType(ChromeType chromeType)
	{
		return chromeTypeMap[chromeType].classType;
	}

	public static string GetPrefabName(ChromeType chromeType)
	{
		return chromeTypeMap[chromeType].prefabName;
	}

	public static Type GetMediatorType(ChromeType chromeType)
	{
		return chromeTypeMap[chromeType].mediatorType;
	}

	public ChromeType type;
	protected int _sortingOrder;
	public int SortingOrder
	{
		get { return _sortingOrder; }
		// The value is stored even when this GameObject has no UIPanel. A panel only follows it
		// when one is on the same GameObject.
		set
		{
			_sortingOrder = value;
			var pan = this.gameObject.GetComponent<UIPanel>();
			if (pan != null)
			{
				pan.sortingOrder = _sortingOrder;
			}
		}
	}

	/// <summary>
	/// 原始的横菜单
	/// Menus on top of Horiozontal Menu
	/// </summary>
	protected List<ChromeIconsMenu> _originMenus = new List<ChromeIconsMenu>();
	/// <summary>
	/// 所有的横菜单
	/// All the ChromeMenus
	/// </summary>
	public List<ChromeIconsMenu> allMenus = new List<ChromeIconsMenu>();

	///原始的横菜单相关区域
	protected List<ChromeIconsMenu> _TopLeftMenus = new List<ChromeIconsMenu>();

	/// <summary>
	/// 打开
	/// </summary>
	/// <returns></returns>
	public IEnumerator Open()
	{
		yield return OpeningAnimation();
	}

	/// <summary>
	/// 打开动画
	/// </summary>
	/// <returns></returns>
	public virtual IEnumerator OpeningAnimation()
	{
		/// 打开横菜单上的各菜单
		MultiTask openOriginMenuTask = new MultiTask();
		// Only _originMenus are opened here. Menus that are only in allMenus are not opened by
		// this method.
		foreach (var menu in _originMenus)
		{
			openOriginMenuTask.AddSubTask(menu.Open());
		}
		yield return openOriginMenuTask.Exec();

		yield break;
	}
	/// <summary>
	/// 关闭动画
	/// </summary>
	/// <returns></returns>
	public virtual IEnumerator ClosingAnimation()
	{
		yield break;
	}
	/// <summary>
	/// 初始化所有MenuBox
	/// </summary>
	public void InitMenus()
	{
		// Iterates over a copy, so a menu's InitMenu can add to or remove from allMenus without
		// invalidating the loop.
		var menus = allMenus.ToArray();
		foreach (var menu in menus)
		{
			menu.InitMenu(this);
		}
	}

	public virtual void InitChrome()
	{
	}
}
