/// <summary>
/// 自动更新成Anchor的位置和大小的UI组件
/// A UI component which update its position and size to its Anchor componet.
/// 当该组件挂在某未锚点的顶层物体（topAnchor = true）时候，所有子物体都能够被更新到该锚点上
/// When GUIAnchor Component attaching on some certain top GameObject(topAnchor = true), all the child GameObjects will be update to that Anchor.
/// </summary>
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Update also runs in the editor, where the layout is redone every frame whatever the value of
/// _dirty.
/// </summary>
[ExecuteInEditMode]
public class GUIAnchor : MonoBehaviour
{
	/// <summary>
	/// 锚点类型, 一共9种.
	/// Type of Anchor, and enum contains 9 types.
	/// </summary>
	public enum AnchorType
	{
		/// <summary>
		/// The numbering matters. GetAnchorPos and UpdateToAnchor split the value into a column
		/// (value / 3) and a row (value % 3): LeftTop 0 gives (0,0), Center 4 gives (1,1),
		/// RightBottom 8 gives (2,2).
		/// </summary>
		None = -1,
		LeftTop,
		Left,
		LeftBottom,
		Top,
		Center,
		Bottom,
		RightTop,
		Right,
		RightBottom,
	}

	/// <summary>
	/// 规定了可自动更新宽高的组件类型
	/// These enums define "Auto-Update Sized" Type。
	/// </summary>
	public enum ScalableType
	{
		/// <summary>
		/// UpdateToAnchor compares (int)scalableType with 0 and -1, so Horizontal must stay 0 and
		/// None must stay -1.
		/// </summary>
		None = -1,
		Horizontal,
		Vertical,
		Both,
	}

	/// <summary>
	/// Scalable Factor种类
	/// Mechanism about calculating that how much width and height will be changed.
	/// </summary>
	public enum ScalableFactorType
	{
		/// <summary>
		/// Absolute must stay 0, because UpdateToAnchor tests (int)scalableFactorType == 0.
		/// </summary>
		Absolute,
		Percentage,
	}

	/// <summary>
	/// 可自动更新宽高类型
	/// Content of "Auto-Update Sized" Type 
	/// </summary>
	public ScalableType scalableType = ScalableType.None;


	/// <summary>
	/// Scale that will be adapted.
	/// </summary>
	public ScalableFactorType scalableFactorType = ScalableFactorType.Percentage;

	/// <summary>
	/// 可自动更新时，根据锚点横向调整的比例或者绝对值
	/// ScaleFactor value of horizontal part.
	/// When its ScalableFactorType is Percentage type, it means calculating absolute GameObject width by its parent anchor width. For example, if its value equals 0.7, then that GameObject's width is 0.7 * ParentAnchor.Width
	/// When its ScalableFactorType is Absolute type, it will be calculated by minus value and width of the parent calculator.For example, if its value equals 30, and parentanchor.width = 400 then GameObject will have width = 400 - 30.
	/// </summary>
	public float hScalableFactor0 = 1;
	/// <summary>
	/// Subtracted only in Absolute mode: width = parent width - factor0 - factor1, for example 400
	/// - 30 - 10 = 370. Position places the left edge at factor0.
	/// </summary>
	public float hScalableFactor1;

	/// <summary>
	/// 可自动更新时，根据锚点竖向调整的比例或者绝对值
	/// ScaleFactor value of vertial part.
	/// When its ScalableFactorType is Percentage type, it means calculating absolute GameObject height by its parent anchor height. For example, if its value equals 0.7, then that GameObject's width is 0.7 * ParentAnchor.Height
	/// When its ScalableFactorType is Absolute type, it will be calculated by minus value and height of the parent calculator.For example, if its value equals 30, and parentanchor.height = 400 then GameObject will have height = 400 - 30.
	/// </summary>
	public float vScalableFactor0 = 1;
	public float vScalableFactor1;

	/// <summary>
	/// When set, scaled axes keep the normal anchor-based position instead of being placed at the
	/// factor0 margin.
	/// </summary>
	public bool scalableAffectSizeButNotPos;

	public float width;
	public float height;

	/// <summary>
	/// 宽高被改变的回调.
	/// Handler when Width and Height have been changed.
	/// </summary>
	public event System.Action<Vector2> sizeChangedHandler;
	/// <summary>
	/// 缩放方式修改
	/// Change ScalableType
	/// </summary>
	public ScalableType ScaleType
	{
		set
		{
			scalableType = value;
			_dirty = true;
			if (_anchors != null)
			{
				_anchors.SetDirty();
			}
		}
		get
		{
			return scalableType;
		}
	}


	/// <summary>
	/// 缩放大小类型修改
	/// Change ScalableType
	/// </summary>
	public ScalableFactorType ScaleFactorType
	{
		set
		{
			scalableFactorType = value;
			_dirty = true;
			if (_anchors != null)
			{
				_anchors.SetDirty();
			}
		}
		get
		{
			return scalableFactorType;
		}
	}

	/// <summary>
	/// 获取或修改component的大小.
	/// To get or to change width and height of this anchor component.
	/// </summary>
	public Vector2 Size
	{
		get
		{
			return new Vector2(width, height);
		}
		set
		{
			Vector2 s = new Vector2(width, height);
			// A change within NearlyEquals tolerance is dropped: no handler call and no dirty
			// flag.
			if (Utils.NearlyEquals(s, value))
			{
				return;
			}

			// The handler receives the new size before width and height are written, so reading
			// Size inside it still gives the old values.
			if (sizeChangedHandler != null)
			{
				sizeChangedHandler(value);
			}

			width = value.x;
			height = value.y;

			if (_anchors != null)
			{
				_anchors.SetDirty();
			}

			_dirty = true;
		}
	}

	/// <summary>
	/// 对Size的简化，仅返回或设置x值
	/// Shortcut which return x part value of Size.
	/// </summary>
	public float Width
	{
		get
		{
			return Size.x;
		}
		set
		{
			Vector2 s = new Vector2(value, height);
			Size = s;
		}
	}

	/// <summary>
	/// 对Size的简化，仅返回或设置y值
	/// Shortcut which return y part value of Size.
	/// </summary>
	public float Height
	{
		get
		{
			return Size.y;
		}
		set
		{
			Vector2 s = new Vector2(width, value);
			Size = s;
		}
	}




	/// <summary>
	/// 更新布局
	/// To update layout.
	/// </summary>
	/// <param name="detectChild">是否递归地查找子节点的GUIAnchor并更新</param>
	public void ForceUpdateLayouts(bool detectChild = false)
	{
		_dirty = false;
		if (detectChild)
		{
			FindParentAnchors(true);
		}
		List<GUIAnchor> newAttachment = new List<GUIAnchor>();
		// Destroyed entries and entries whose anchorType is None are dropped from _attachments and
		// are not laid out.
		newAttachment.AddRange(_attachments.FindAll(
											delegate(GUIAnchor att)
											{
												return att != null && att.gameObject != null && !(att.anchorType == AnchorType.None);
											}
										)
						);
		for (int i = 0; i < newAttachment.Count; ++i)
		{
			GUIAnchor att = newAttachment[i];
			att.UpdateToAnchor();
			// Depth first: each child is placed before its own attachments are laid out against
			// it.
			att.ForceUpdateLayouts(detectChild);
		}
		_attachments = newAttachment;
	}

	/// <summary>
	/// 添加挂载点
	/// To add attachment
	/// </summary>
	/// <param name="attachment">挂载点</param>
	public void AddAttachment(GUIAnchor attachment)
	{
		if (!_attachments.Contains(attachment))
		{
			_attachments.Add(attachment);
			_dirty = true;
		}
	}

	/// <summary>
	/// 删除挂载点
	/// To remove attachment
	/// </summary>
	/// <param name="attachment">挂载点</param>
	public void RmAttachment(GUIAnchor attachment)
	{
		if (_attachments.Contains(attachment))
		{
			_attachments.Remove(attachment);
			_dirty = true;
		}
	}

	List<GUIAnchor> _attachments = new List<GUIAnchor>();

	private bool _dirty = true;

	/// <summary>
	/// 锚点
	/// Anchor Type
	/// </summary>
	public AnchorType anchorType = AnchorType.None;

	/// <summary>
	/// 挂载点类型
	/// Attachment Anchor Type
	/// </summary>
	public AnchorType attachmentAnchorType = AnchorType.None;

	/// <summary>
	/// 获取当前锚点的坐标（相对于物体位置的偏移）
	/// To get position relevant of Current Anchor (shifting by relevant position of current GameObject)
	/// </summary>
	/// <param name="anchorType">锚点类型</param>
	/// <returns>锚点的坐标（相对于物体位置的偏移）</returns>
	public Vector2 GetAnchorPos(AnchorType anchorType)
	{
		int ax = (int)anchorType / 3;
		// Offsets from the left-top corner, with y negative downward. Center gives (width/2,
		// -height/2) and RightBottom gives (width, -height). None (-1) gives (0, height/2).
		int ay = -(int)anchorType % 3;
		float x = ax * width / 2;
		float y = ay * height / 2;
		return new Vector2(x, y);
	}

	/// <summary>
	/// 重置到未更新的状态
	/// To reset as undate own status.
	/// </summary>
	public void SetDirty()
	{
		_dirty = true;
	}

	/// <summary>
	/// 所挂载的锚点组件
	/// Components it attaches to.
	/// </summary>
	public GUIAnchor parentAnchor;

	/// <summary>
	/// 是否是顶级锚点
	/// Flag whether it is top anchor.
	/// </summary>
	public bool topAnchor = false;


	/// <summary>
	/// 所挂载的锚点组件
	/// Components it attaches to.
	/// </summary>
	public GUIAnchor ParentAnchor
	{
		set
		{
			GUIAnchor currentAnchor = null;
			if (parentAnchor != null)
			{
				currentAnchor = parentAnchor;
			}
			else
			{
				// Without an explicit parent, the old registration is looked up on the ancestors,
				// where FindParentAnchors would have made it.
				currentAnchor = Utils.GetComponentOfParent<GUIAnchor>(transform);
			}
			if (currentAnchor != null)
			{
				currentAnchor.RmAttachment(this);
			}
			// value must not be null, because it is used right after being stored.
			parentAnchor = value;
			parentAnchor.AddAttachment(this);
			parentAnchor.SetDirty();
		}
		get
		{
			return parentAnchor;
		}
	}

	/// <summary>
	/// 是否允许更新位置
	/// Flag that whether it can update position or not.
	/// </summary>
	public bool adaptPosition = true;
	/// <summary>
	/// 位置
	/// To get or to change position
	/// </summary>
	public virtual Vector2 Position
	{
		get
		{
			return position;
		}
		set
		{
			if (Utils.NearlyEquals(position, value))
			{
				return;
			}

			if (_anchors != null)
			{
				_anchors.SetDirty();
			}

			_dirty = true;
			position = value;
		}
	}
	/// <summary>
	/// 位置信息
	/// Position
	/// </summary>
	public Vector2 position;

	/// <summary>
	/// 上面的所有属性更改后，真正生效
	/// To take effective during updating everying attribute
	/// </summary>
	public UIWidget widget;
	public bool adaptClipRange;
	public bool adaptCollider;
	public bool adaptWidgetSize;
	public bool useWidgetSize;
	public bool includeInvisibleChildrenAABB = true;
	public bool includeLeftTopChildrenToAABB = false;


	private GUIAnchor _anchors;

	/// <summary>
	/// 查找父亲元素上的锚点
	/// To find out Anchor component on its parent GameObject.
	/// </summary>
	/// <param name="detectChild">是否向下递归地遍历子节点</param>
	private void FindParentAnchors(bool detectChild = false)
	{
		// An explicit parentAnchor takes priority over the nearest ancestor anchor. AddAttachment
		// ignores duplicates, so repeated calls register only once.
		GUIAnchor te = Utils.GetComponentOfParent<GUIAnchor>(transform);
		if (parentAnchor != null)
		{
			_anchors = parentAnchor;
		}
		else
		{
			_anchors = te;
		}
		if (_anchors != null)
		{
			_anchors.AddAttachment(this);
		}
		if (detectChild)
		{
			GUIAnchor[] atts = transform.GetComponentsInChildren<GUIAnchor>(true);
			foreach (GUIAnchor att in atts)
			{
				att.FindParentAnchors(false);
			}
		}
	}

	/// <summary>
	/// 更新大小和位置
	/// Update Size and Position
	/// </summary>
	public void UpdateToAnchor()
	{
		FindParentAnchors(false);
		// 非锚点，且无锚点
		// Not Anchor, and without Anchor.
		if (!topAnchor && (_anchors == null))
		{
			return;
		}
		// 非锚点，且无锚点
		// Not Anchor, and with own Anchor.
		if (!topAnchor && ((int)scalableType > -1))
		{
			// 水平方向大小改动
			// x direction size modified.
			if ((int)scalableType == 0 || scalableType == ScalableType.Both)
			{
				if (scalableFactorType == ScalableFactorType.Percentage)
				{
					Width = _anchors.Size.x * hScalableFactor0;
				}
				else if (scalableFactorType == ScalableFactorType.Absolute)
				{
					Width = _anchors.Size.x - hScalableFactor0 - hScalableFactor1;
				}
			}
			// 竖直方向大小改动
			// y direction size modified.
			if (scalableType == ScalableType.Vertical || scalableType == ScalableType.Both)
			{
				if (scalableFactorType == ScalableFactorType.Percentage)
				{
					Height = _anchors.Size.y * vScalableFactor0;
				}
				else if (scalableFactorType == ScalableFactorType.Absolute)
				{
					Height = _anchors.Size.y - vScalableFactor0 - vScalableFactor1;
				}
			}
		}

		// 如果设定使用Widget的Size，那么就读取Widget的大小作为自己的大小
		// Use Widget size as its size if flag 'useWidgetSize' is true.
		if (useWidgetSize)
		{
			// The widget size overrides any size computed from scaling. The fields are written
			// directly, bypassing Size, so no handler call and no dirty flag follow.
			if (widget == null)
			{
				widget = GetComponent<UIWidget>();
			}
			if (widget != null)
			{
				width = widget.width;
				height = widget.height;
			}
		}

		// 非锚点更新位置
		// Update Position
		if (!topAnchor)
		{
			Vector2 anchorPos = _anchors.GetAnchorPos(anchorType);
			Vector2 offset = Utils.GetRelativeOffset(_anchors.transform, transform.parent);
			float ax, ay;
			if (attachmentAnchorType == AnchorType.None)
			{
				// Signs are inverted so that the element's own attachment point lands on the
				// parent's anchor point. Example: parent 400x200, child 100x50, both Center.
				// anchorPos is (200,-100) and the own shift is (-50,25), giving x = 150 +
				// position.x - offset.x.
				ax = -(int)anchorType / 3;
				ay = (int)anchorType % 3;
			}
			else
			{
				ax = -(int)attachmentAnchorType / 3;
				ay = (int)attachmentAnchorType % 3;
			}

			float iax = ax * width / 2;
			float iay = ay * height / 2;

			float x, y;


			if (!scalableAffectSizeButNotPos &&
				((int)scalableType == 0 || scalableType == ScalableType.Both) &&
				(int)scalableFactorType == 0
				)
			{
				// Absolute horizontal scaling puts the left edge at factor0 from the parent's left
				// edge. anchorType and position are ignored in that case.
				x = -offset.x + hScalableFactor0;
			}
			else
			{
				x = anchorPos.x + position.x - offset.x + iax;
			}

			if (!scalableAffectSizeButNotPos &&
				(scalableType == ScalableType.Vertical || scalableType == ScalableType.Both) &&
				(int)scalableFactorType == 0
				)
			{
				// Minus sign because y grows negative downward: the top edge sits vScalableFactor0
				// below the parent's top edge.
				y = -offset.y - vScalableFactor0;
			}
			else
			{
				y = anchorPos.y + position.y - offset.y + iay;
			}

			if (adaptPosition)
			{
				transform.localPosition = new Vector3(x, y, transform.localPosition.z);
			}


			if (adaptClipRange)
			{
				UIPanel p = GetComponent<UIPanel>();
				if (p != null)
				{
					// The clip offset is the computed target minus the current local position. It
					// is (0,0) when adaptPosition has just moved the object there.
					p.clipOffset = new Vector2(x - transform.localPosition.x, y - transform.localPosition.y);
					// The rect center is at (width/2, -height/2), matching the left-top origin
					// used throughout.
					p.SetRect(Size.x / 2, Size.y / -2, Size.x, Size.y);
				}
			}
		}

		// 更新Widget大小
		// Update Widget Size
		if (adaptWidgetSize)
		{
			if (widget == null)
			{
				widget = GetComponent<UIWidget>();
			}
			if (widget != null)
			{
				// Truncated to int, so a width of 99.7 becomes 99.
				widget.width = (int)width;
				widget.height = (int)height;
			}
		}

		if (adaptCollider)
		{
			BoxCollider boxColl = GetComponent<BoxCollider>();
			if (boxColl != null)
			{
				boxColl.size = new Vector3(width, height, 1);
				// The center is offset by half the size, so the box spans right and downward from
				// the left-top pivot.
				boxColl.center = new Vector3(width / 2, height / -2, boxColl.center.z);
			}
		}
	}

	/// <summary>
	/// // Update to make anchor component to Align its parent's Anchor component
	/// </summary>
	/// <param name="targetAnch">its anchor component</param>
	public void AlignTo(GUIAnchor targetAnch)
	{
		// Copies the anchor types and position only. Size and scaling settings stay as they are.
		anchorType = targetAnch.anchorType;
		attachmentAnchorType = targetAnch.attachmentAnchorType;
		Position = targetAnch.Position;
		SetDirty();
	}

	/// <summary>
	/// 启动时先找父亲锚点
	/// Find parent anchor component while starting.
	/// </summary>
	void Start()
	{
		FindParentAnchors(false);
	}

	/// <summary>
	/// 销毁前删父亲上的挂载点
	/// Delete registered attachment while destroying
	/// </summary>
	void OnDestory()
	{
		if (_anchors != null)
		{
			_anchors.RmAttachment(this);
		}
	}

	void OnDestroy()
	{
		OnDestory();
	}

	/// <summary>
	/// 做具体的更新操作
	/// Update
	/// </summary>
	void DoUpdate()
	{
		if (includeLeftTopChildrenToAABB)
		{
			// Runs before this element's own layout, so the size it sets is used in the same pass.
			ToAABB();
		}
		UpdateToAnchor();
		ForceUpdateLayouts(false);
	}
	/// <summary>
	/// 每帧都执行
	/// Frame update
	/// </summary>
	void Update()
	{
		if (Application.isPlaying)
		{
			// In play mode the layout is redone only after SetDirty, Size, Position, ScaleType,
			// ScaleFactorType or an attachment change.
			if (_dirty)
			{
				DoUpdate();
			}
		}
		else
		{
			DoUpdate();
		}
	}
	/// <summary>
	/// 更新到AABB的大小
	/// Update its size with when the AABB
	/// </summary>
	public void ToAABB()
	{
		// The bounds start at ±99999. x1/x0 are the left and right edges, and y1/y0 are the top
		// and bottom edges.
		float defV = 99999f;
		float defLB = -defV;

		float x1 = defV;
		float y0 = defV;

		float x0 = defLB;
		float y1 = defLB;

		bool isAllInvisible = true;

		foreach (GUIAnchor att in _attachments)
		{
			// Only children anchored LeftTop, with attachment LeftTop or None, widen the box.
			if ((att.anchorType == GUIAnchor.AnchorType.LeftTop) &&
				((att.attachmentAnchorType == GUIAnchor.AnchorType.LeftTop) ||
				(att.attachmentAnchorType == GUIAnchor.AnchorType.None)))
			{
				if (
				(att.gameObject.activeInHierarchy) ||
				((!att.gameObject.activeInHierarchy) && includeInvisibleChildrenAABB)
				)
				{
					isAllInvisible = false;


					if (att.Position.x < x1)
					{
						x1 = att.Position.x;
					}
					if (att.Position.y - att.Height < y0)
					{
						y0 = att.Position.y - att.Height;
					}

					if ((att.Position.x + att.Width) > x0)
					{
						x0 = att.Position.x + att.Width;
					}
					if ((att.Position.y) > y1)
					{
						y1 = att.Position.y;
					}
				}
			}

		}

		// When no child qualifies, neither the size nor the children change.
		if (isAllInvisible)
		{
			return;
		}
		// Example: children at (10,-5) sized 50x20 and at (70,-30) sized 40x10 give x1 10, x0 110,
		// y1 -5, y0 -40. That makes the size 100x35, and the children move to (0,0) and (60,-25).
		Width = x0 - x1;
		Height = y1 - y0;
		foreach (GUIAnchor att in _attachments)
		{
			if (!att.gameObject.activeInHierarchy && !includeInvisibleChildrenAABB)
			{
				continue;
			}
			Vector2 pos = att.Position;
			att.Position = new Vector2(pos.x - x1, pos.y - y1);
		}
	}
}
