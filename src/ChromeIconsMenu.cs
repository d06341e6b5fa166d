using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 框架下的一套具有唯一性的按钮区域
/// Menus which is only one instance in the Chrome
/// </summary>
public abstract class ChromeIconsMenu : GUIView
{
	public BaseAnimation openingAnim;
	public float openDuration = .2f;
	public BaseAnimation closingAnim;
	public float closeDuration = .1f;
	/// <summary>
	/// 框架（父亲）
	/// Parent
	/// </summary>
	protected Chrome _parent;
	/// <summary>
	/// 是否已开
	/// Is Opened
	/// </summary>
	protected bool _opened = false;

	#region Attach GUIView
	/// <summary>
	/// 挂靠的内容
	/// Content which is attaching to the massive
	/// </summary>
	public GameObject subViewContent;
	/// <summary>
	/// 挂靠的GUIView ID
	/// Attached GUIView ID which occupies content area 
	/// </summary>
	public GUIViewId subViewID;
	/// <summary>
	/// 已挂载的GUIView
	/// Loaded GUIView
	/// </summary>
	protected GUIView _subView;
	/// <summary>
	/// 是否已被激活
	/// Is Activated
	/// </summary>
	protected bool _activated;
	/// <summary>
	/// 是否正在激活中
	/// Is Activing Now
	/// </summary>
	protected bool _activing = false;
	#endregion

	#region Open and Close

	/// <summary>
	/// 开启动画完成的标记回调
	/// Callback triggered while opening animation completed.
	/// </summary>
	protected virtual void OpenAnimComplete()
	{
	}

	/// <summary>
	/// 关闭动画完成的标记回调
	/// Callback triggered while closing animation completed.
	/// </summary>
	protected virtual void CloseAnimComplete()
	{
	}
	/// <summary>
	/// 开启动画
	/// </summary>
	/// <returns></returns>
	public virtual IEnumerator OpeningAnimation()
	{
		// Without an animation the coroutine ends at once, but Open still marks the menu as
		// opened.
		if (openingAnim == null)
		{
			yield break;
		}
		// The handler is assigned again on every run. This replaces any handler set elsewhere on
		// the same animation object.
		openingAnim.completeHandler = OpenAnimComplete;
		yield return openingAnim.DoAnimation();
	}
	/// <summary>
	/// 关闭动画
	/// </summary>
	/// <returns></returns>
	public virtual IEnumerator ClosingAnimation()
	{
		if (closingAnim == null)
		{
			yield break;
		}
		closingAnim.completeHandler = CloseAnimComplete;
		yield return closingAnim.DoAnimation();
	}

	/// <summary>
	/// 初始化菜单
	/// </summary>
	/// <param name="chrome">框架</param>
	public virtual void InitMenu(Chrome chrome)
	{
		_parent = chrome;
	}

	/// <summary>
	/// 打开菜单
	/// </summary>
	/// <param name="args">参数</param>
	/// <returns>迭代器</returns>
	public virtual IEnumerator Open(params object[] args)
	{
		// Calling Open on a menu that is already open does nothing, and the args are ignored.
		if (_opened)
		{
			yield break;
		}
		yield return OpeningAnimation();
		// _opened changes only after the animation has run to its end. While it plays, Opened
		// still reads false.
		_opened = true;
	}

	/// <summary>
	/// 关闭
	/// </summary>
	/// <returns></returns>
	public virtual IEnumerator Close()
	{
		if (!_opened)
		{
			yield break;
		}
		yield return ClosingAnimation();
		// Likewise, _opened stays true until the closing animation has finished.
		_opened = false;
	}

	public virtual bool Opened { get { return _opened; } }

	/// <summary>
	/// 打开菜单上的GUIView（子菜单）
	/// </summary>
	/// <param name="viewId">要打开的GUIView ID</param>
	/// <param name="topOfAll">是否在最顶层</param>
	/// <param name="args">参数</param>
	/// <returns>迭代器</returns>
	public IEnumerator AttachGUIView(GUIViewId viewId, bool topOfAll, params object[] args)
	{
		GameObject content = GetContent();
		yield return App.GUIMgr.AddSubviewCoroutine(this, content, viewId, new Vector3(4000f, 0f, 0f), null, args);
		// Index 0 of _children is taken as the new view, so no earlier sub-view may still be
		// present.
		_subView = _children[0];
		subViewID = viewId;
		// The attached view must provide a GUIAnchor layout, because it is used directly.
		GUIAnchor childLayout = Utils.GetLayoutFromGUIView(_subView);
		// The start position passed above does not stay. The view's anchor places it at
		// GetPosition relative to the content's anchor on its next layout pass.
		childLayout.Position = GetPosition();
		// Setting ParentAnchor registers the view with the content's anchor and marks that anchor
		// dirty. The content object must carry a GUIAnchor.
		childLayout.ParentAnchor = content.GetComponent<GUIAnchor>();
		yield return AfterAttachGUIView();
	}

	/// <summary>
	/// 获取菜单上挂GUIView的内容区
	/// </summary>
	/// <returns>菜单上挂GUIView的内容区</returns>
	protected virtual GameObject GetContent()
	{
		return subViewContent;
	}

	/// <summary>
	/// 获取新菜单的位置
	/// </summary>
	/// <returns>新菜单的位置</returns>
	protected virtual Vector2 GetPosition()
	{
		return new Vector2(0, 0);
	}

	/// <summary>
	/// 菜单上挂新GUIView之后
	/// </summary>
	/// <param name="args">参数</param>
	/// <returns>迭代器</returns>
	protected virtual IEnumerator AfterAttachGUIView(params object[] args)
	{
		yield break;
	}

	/// <summary>
	/// 启动该横菜单中的一个Menu和其中的Content
	/// Activate seldom menu while expanding, and change the content inside it.
	/// </summary>
	/// <param name="args">参数</param>
	/// <returns>迭代器</returns>
	protected virtual IEnumerator Active(params object[] args)
	{
		yield break;
	}

	protected IEnumerator AttachGUIViewAndActiveImp(GUIViewId viewId, bool topOfAll, params object[] args)
	{
		// The attach runs as a separate task, so Active starts without waiting for the view to
		// load. Active must not rely on _subView already being set.
		App.TaskMgr.Exec(AttachGUIView(viewId, topOfAll, args));
		yield return Active(args);
	}
    /// <summary>
    /// 设置Flag
    /// </summary>
    /// <param name="args">参数</param>
    protected virtual void SetFlags(params object[] args)
    {
    }

	/// <summary>
	/// 菜单正在挂载中
	/// Is attaching Now
	/// </summary>
	public bool ActivingDeactiving { get { return _activing; } }
	/// <summary>
	/// 挂载完成
	/// Is Activated
	/// </summary>
	public bool Activated { get { return _activated; } }



	/// <summary>
	/// 菜单上去掉GUIView之后
	/// </summary>
	/// <returns>迭代器</returns>
	protected virtual IEnumerator AfterDeative()
	{
		yield break;
	}

	protected virtual IEnumerator DeactiveImp()
	{
		yield break;
	}

	#endregion

	#region Change GUIViews to switch

	public void SwitchView(GUIViewId viewId, bool topOfAll, params object[] args)
	{
		// The flag is raised before the task starts, so ActivingDeactiving reads true at once.
		// SwitchViewCo clears it once the new view is in place.
		_activing = true;
		App.TaskMgr.Exec(SwitchViewCo(viewId, topOfAll, args));
	}

	/// <summary>
	/// 切换GUIView的协程
	/// </summary>
	/// <param name="viewId">GUIView的ID</param>
	/// <param name="topOfAll">是否放到最上层</param>
	/// <param name="args">参数</param>
	/// <returns>迭代器</returns>
	IEnumerator SwitchViewCo(GUIViewId viewId, bool topOfAll, params object[] args)
	{
		yield return App.GUIMgr.RmvAllSubviewsCoroutine(this);
		/// 挂新的子菜单
		GameObject content = GetContent();
		/// 防止上一个界面还未被完全摧毁前，挂载新的界面，导致崩溃
		while (content.transform.childCount > 0)
		{
			// This polls once per frame. If a child under content is never destroyed, the loop
			// keeps waiting and _activing stays true.
			yield return null;
		}
		yield return App.GUIMgr.AddSubviewCoroutine(this, content, viewId, new Vector3(4000f, 0f, 0f), null, args);
		// RmvAllSubviewsCoroutine ran first, so index 0 holds the view added just above.
		_subView = _children[0];
		GUIAnchor childLayout = Utils.GetLayoutFromGUIView(_subView);
		childLayout.Position = GetPosition();
		childLayout.ParentAnchor = content.GetComponent<GUIAnchor>();
		_activing = false;
	}
	/// <summary>
	/// 删除掉挂GUIView，直接摧毁，没动画效果
	/// </summary>
	/// <returns></returns>
	protected IEnumerator DettachGUIView()
	{
		yield return App.GUIMgr.RmvAllSubviewsCoroutine(this);
	}

	#endregion

	#region Hide And Resume
	bool _activeBeforeHide = true;
	bool _hidden = false;
	public virtual void HideTemporally()
	{
		if (_hidden)
		{
			return;
		}
		// The state is saved only on the first hide. Repeated hides keep the state from before the
		// first one, and ResumeFromHide restores that state.
		_activeBeforeHide = gameObject.activeSelf;
		gameObject.SetActive(false);
		_hidden = true;
	}

	public virtual void ResumeFromHide()
	{
		// Without a prior HideTemporally this does nothing, so an object disabled by other code
		// stays disabled.
		if (_hidden)
		{
			_hidden = false;
			gameObject.SetActive(_activeBeforeHide);
		}
	}
	#endregion
}
