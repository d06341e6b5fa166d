/*
 * Draws the research board: a row of category toggles and, for the selected category, slots on a
 * grid joined by lines and stagger joints. Init sets up the pool creators, builds one toggle per
 * category and calls SetData for the default index. SetData refreshes that category's tree in
 * ResearchProxy, sizes the scroll content and fills slots. DoLayout then places the slots and
 * draws connectors, and RefreshHourglasses marks categories that have a running research job.
 * Slots and connector sprites come from Lazyman pools, which reuse objects between redraws; clicks
 * go out through hdlSlotClicked and hdlToggleClicked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EventKit;
using GDSKit;
using common;
using proto_structs;


public class ResearchView : GUIView
{
	private List<ResearchToggle> toggles = new List<ResearchToggle>();
	private Lazyman<ResearchSlot> slots = new Lazyman<ResearchSlot>();
	private Lazyman<UISprite> horizonLines = new Lazyman<UISprite>();
	private Lazyman<UISprite> verticalLines = new Lazyman<UISprite>();
	private Lazyman<UISprite> staggers = new Lazyman<UISprite>();
	/// <summary>
	/// Holds the list passed to Init by reference; index i matches toggles[i].
	/// </summary>
	private List<string> categories;
	public Action<ResearchGraphVO> hdlSlotClicked;
	public Action<int> hdlToggleClicked;
	public Color unlockLineColor = new Color(0.4f, 0.27450982f, 0.09411765f);
	public Color lockedLineColor = new Color(0.30980393f, 0.30980393f, 0.30980393f);
	public Color unlockStaggerColor = new Color(0.85490197f, 0.58431375f, 0.20f);
	public Color lockedStaggerColor = new Color(0.6666667f, 0.6666667f, 0.6666667f);
	/// <summary>
	/// Colour markup for labels: each prefix opens a colour and colorSuffix closes it.
	/// </summary>
	private const string colorSuffix = "[-]";
	private const string unlockedColorPrefix = "[f0c067]";
	private const string lockedColorPrefix = "[c4b596]";
	private const string maxLevelColorPrefix = "[15d740]";

	public GameObject swapButtonRoot;
	public ResearchToggle toggleTemplate;
	public ScrollView scrollViewBoard;

	/// <summary>
	/// Row anchors for slot styles 1 to 4. GetDesiredPosition reads entry row-1, so rows start at
	/// 1.
	/// </summary>
	public Transform[] layout1;
	public Transform[] layout2;
	public Transform[] layout3;
	public Transform[] layout4;

	/// <summary>
	/// intervalStub.x is the distance between columns. intervalStub2.x is how far right of a slot
	/// its outgoing connector turns.
	/// </summary>
	public Transform intervalStub;
	public Transform intervalStub2;
	public float extraLableWidth = 230.0f;
	public ResearchSlot slotTemplate;
	public UISprite horizonLineTemplate;
	public UISprite verticalLineTemplate;
	public UISprite staggerTemplate;
	public GUIAnchor dragContent;
	public GameObject horizonLineRoot;
	public GameObject verticalLineRoot;
	public GameObject staggerRoot;
	
	//---------------------------------------------------
	
	
	public void Init(List<string> researchSorts, int defaultIdx)
	{
		// Creators must be set before any Get, because Get asserts on a null creator once storage
		// is empty.
		this.slots.creator = delegate
		{
			return GameObject.Instantiate(this.slotTemplate) as ResearchSlot;
		};
		
		this.horizonLines.creator = delegate
		{
			return GameObject.Instantiate(this.horizonLineTemplate) as UISprite;
		};
		
		this.verticalLines.creator = delegate
		{
			return GameObject.Instantiate(this.verticalLineTemplate) as UISprite;
		};
		
		this.staggers.creator = delegate
		{
			return GameObject.Instantiate(this.staggerTemplate) as UISprite;
		};
		
		//---------------------------------------------------
		
		this.categories = researchSorts;
		int count = this.categories.Count;

		float toggleWidth = this.toggleTemplate.GetComponent<GUIAnchor>().Width;
		
		for(int i = 0; i < count; ++ i)
		{
			string cat = this.categories[i];
			
			ResearchToggle toggle = GameObject.Instantiate(this.toggleTemplate) as ResearchToggle;
			
			toggle.callback = this.OnToggleClicked;
			Utils.SetActive(toggle.gameObject, true);
			this.toggles.Add(toggle);
			Utils.AddChildAndReset(this.swapButtonRoot, toggle.gameObject);
			
			GUIAnchor anchor = toggle.GetComponent<GUIAnchor>();
			// Toggles sit side by side, overlapping by 5 units: with width 120 they land at x 0,
			// 115, 230.
			anchor.Position = new Vector2((toggleWidth - 5) * i, 0);
			anchor.SetDirty();
			
			// cat is declared inside the loop, so each closure captures its own category.
			toggle.hint.GetComponent<UpgradeHintFlag>().hdlActive = delegate
			{
				return App.ProxyMgr.ResearchProxy.IsUpgradable(cat);
			};
		}
		
		//---------------------------------------------------
		
		this.SetData(defaultIdx);
		
		this.GetComponent<GUIAnchor>().ForceUpdateLayouts(true);
	}
	
	private void OnToggleClicked(int idx)
	{
		if(null != this.hdlToggleClicked)
		{
			this.hdlToggleClicked(idx);
		}
	}
	
	private string GetToggleDesc(string category)
	{
		return DI18n.T("research.sort." + category);
	}
	
	private string GetToggleIcon(string category)
	{
		return category;
	}
	
	public void SetData(int idx)
	{
		Utils.Assert(idx >= 0 && idx < this.categories.Count, string.Empty);

		for(int i = 0; i < this.categories.Count; ++ i)
		{
			// Only toggle idx is marked selected. GetToggleIcon returns the category, so the
			// checks below compare category names.
			this.toggles[i].SetData(i, 
			                        i == idx,
			                        this.GetToggleDesc(this.categories[i]),
			                        this.GetToggleIcon(this.categories[i]));
			//FTE
			if(this.GetToggleIcon(categories[i]).Equals("troop"))
			{
				FTEMask.AddTrigger("UpgradeTroopResearch",this.toggles[i].gameObject);
			}
			else if(this.GetToggleIcon(categories[i]).Equals("res"))
			{
				FTEMask.AddTrigger("UpgradeResourceResearchButton",this.toggles[i].gameObject);
			}
		}

		string researchSort = this.categories[idx];
		// Returns every current slot to storage so the loop below reuses them.
		this.slots.Flush();

		ResearchProxy proxy = App.ProxyMgr.ResearchProxy;
		Utils.AssertNotNull(proxy);
		ResearchGraphVO[][] graphData = proxy.GraphTreeDict[researchSort];
		// Refreshing before reading makes the slots show current levels and jobs.
		proxy.TreeHelper.RefreshTreeData(graphData);

		// Treats graphData.Length as the column count. For example, first anchor x 100, 5 columns,
		// pitch 200 and extra 230 give 200 + 800 + 230 = 1230.
		this.dragContent.Width = this.layout1[0].localPosition.x * 2 + (graphData.Length - 1) * this.intervalStub.localPosition.x + this.extraLableWidth;
		this.dragContent.SetDirty();
		// Centring the bounds at (w/2, -h/2) makes the content extend right and down from the
		// origin.
		this.scrollViewBoard.SetBounds(new Bounds(new Vector2(this.dragContent.width / 2f, -this.dragContent.height / 2f), this.dragContent.Size));
		
		foreach(var subarray in graphData)
		{
			foreach(var graphVO in subarray)
			{
				ResearchSlot slot = this.slots.Get();
				// Both stay 0 when there is no job. With EndTime 5000 and Duration 60 they become
				// 5,000,000 and 4,940,000, the job's start and end scaled by 1000.
				ulong timeBase = 0;
				ulong leftTime = 0;

				if(false == string.IsNullOrEmpty(graphVO.jobId))
				{
					JobVO jobVO = App.ProxyMgr.JobProxy.GetJobByJobID(graphVO.jobId);
					
					Utils.AssertNotNull(jobVO);
					
					leftTime = jobVO.EndTime * 1000;
					timeBase = leftTime - jobVO.Duration * 1000;
				}
				
				slot.SetData(graphVO,
				             this.GetSlotIcon(graphVO), 
				             this.GetSlotDesc(graphVO),
				             this.GetSlotLevelStr(graphVO),
				             timeBase,
				             leftTime);
				slot.callback = this.OnSlotClick;
				Utils.AddChildAndReset(this.dragContent.gameObject, slot.gameObject, true, true);
			}
		}
		
		// Slots in use are shown and leftover pooled ones hidden, so slots from a larger category
		// vanish.
		this.slots.ForeachDeck(delegate(ResearchSlot slot)
                       	{
							Utils.SetActive(slot.gameObject, true);
						});
		
		this.slots.ForeachStorage(delegate(ResearchSlot slot)
                       	{
							Utils.SetActive(slot.gameObject, false);
						});

		this.DoLayout();

		this.RefreshHourglasses();
	}

	// 把滚动视图移动到定位在最近的研究上
	public void ResetPosition()
	{
		// Finds the leftmost column that still has a slot below max level. Column 1 gives 0 and no
		// move. If every slot is maxed, minCol stays int.MaxValue and the clamp scrolls to the far
		// end.
		int minCol = int.MaxValue;
		this.slots.ForeachDeck(delegate(ResearchSlot slot)
		{
			if(slot.VO.curLevel < slot.VO.maxLevel)
			{
				minCol = Math.Min(minCol, slot.VO.column);
			}
		});
		
		float moveToX = (minCol - 1) * this.intervalStub.localPosition.x;

		this.scrollViewBoard.ResetPosition();
		
		if(moveToX > 0)
		{
			// Clamped so the view never scrolls past the content's right edge.
			moveToX = Math.Min(moveToX, this.scrollViewBoard.bounds.size.x - this.scrollViewBoard.panel.baseClipRegion.z);
			this.scrollViewBoard.MoveRelative(new Vector3(-moveToX, 0, 0 ));
		}
	}
	
	private void RefreshHourglasses()
	{
		List<JobVO> jobs = App.ProxyMgr.JobProxy.GetJobsByType(JobVO.JobType.Research);

		for(int i = 0; i < categories.Count; ++ i)
		{
			string cat = this.categories[i];
			bool ret = null != jobs.Find((job) => 
			                                 {
				// A job's category comes from the level-1 config row of its research name.
				research vo = research.GetInstance(job.GetResearchName(), 1);
				return vo.research_sort == cat;
			});
			
			this.toggles[i].SetHourglass(ret);
		}
	}
	
	private void OnSlotClick(ResearchGraphVO vo)
	{
		if(null != this.hdlSlotClicked)
		{
			this.hdlSlotClicked(vo);
		}
	}
	
	private string GetSlotIcon(ResearchGraphVO vo)
	{
		return vo.name;
	}
	private string GetSlotDesc(ResearchGraphVO vo)
	{
		string name = DI18n.T("research." + vo.name + ".name");
		string prefix = vo.isGraphicUnlocked ? unlockedColorPrefix : lockedColorPrefix;
		return prefix + name + colorSuffix;
	}
	
	/// <summary>
	/// Maxed shows everything in the max colour, locked shows everything in the locked colour.
	/// Otherwise only the current level gets the unlocked colour: 3/10 becomes
	/// "[f0c067]3[-][c4b596]/10[-]".
	/// </summary>
	private string GetSlotLevelStr(ResearchGraphVO vo)
	{
		if(vo.curLevel >= vo.maxLevel)
		{
			return maxLevelColorPrefix + vo.curLevel + "/" + vo.maxLevel + colorSuffix;
		}
		
		if(false == vo.isGraphicUnlocked)
		{
			return lockedColorPrefix + vo.curLevel + "/" + vo.maxLevel + colorSuffix;
		}
		
		return unlockedColorPrefix + vo.curLevel + colorSuffix + lockedColorPrefix + "/" + vo.maxLevel + colorSuffix;
	}

	private void DoLayout()
	{
		// Slots with more ancestors come first, so multi-ancestor slots claim shared ancestors
		// with style 2 before single-ancestor slots reach them.
		this.slots.deck.Sort(delegate(ResearchSlot lhr, ResearchSlot rhr)
       	{
			return lhr.VO.ancestors.Count > rhr.VO.ancestors.Count ? -1 : 1;
		});
		
		// Each ancestor must have a slot in this deck, or the mapping lookups below throw.
		Dictionary<ResearchGraphVO, ResearchSlot> mapping = new Dictionary<ResearchGraphVO, ResearchSlot>();
		
		this.slots.ForeachDeck(delegate(ResearchSlot slot)
		{
			slot.transform.localPosition = this.GetDesiredPosition(slot.VO.column, slot.VO.row, slot.VO.style);
			
			mapping.Add(slot.VO, slot);
		});
		
		this.horizonLines.Flush();
		this.verticalLines.Flush();
		this.staggers.Flush();
		
		// Records, per ancestor, the responsibility style of the first connector drawn from it.
		Dictionary<ResearchGraphVO, int> occupied = new Dictionary<ResearchGraphVO, int>();
		
		this.slots.ForeachDeck(delegate(ResearchSlot slot)
		{
			ResearchGraphVO vo = slot.VO;
			
			if(vo.ancestors.Count <= 0)
			{
				return;
			}
			
			foreach(var ancestor in vo.ancestors)
			{
				// Connectors assume an ancestor sits exactly one column left of its descendant.
				Utils.Assert(ancestor.column == vo.column - 1, 
				             "前置条件名字: " + ancestor.name
				             + " 前置条件列: " + ancestor.column
				             + " 当前名字： " + vo.name
				             + " 当前列: " + vo.column);
				
				int responsibleStyle = 0;
				
				if(vo.ancestors.Count > 1)
				{
					//vo有多个祖先，vo负责创建阶梯
					responsibleStyle = 2;
				}
				else if(ancestor.descendants.Count > 1)
				{
					//ancestors只有一个祖先，但ancestors有多个子孙，则ancestors负责阶梯创建
					responsibleStyle = 1;
				}
				else
				{
					//非以上两种情况，任意一方创建均可
					responsibleStyle = 0;
				}
				
				// occupied2 is true only when the ancestor was already claimed with a different
				// style. On a first claim or the same style, a normal line is drawn plus the
				// stagger for that style.
				bool occupied1 = occupied.ContainsKey(ancestor);
				bool occupied2 = occupied1 && occupied[ancestor] != responsibleStyle;
				
				if(false == occupied2)
				{
					if(false == occupied1)
					{
						occupied.Add(ancestor, responsibleStyle);
					}
					
					this.DrawLine(vo.isGraphicUnlocked, slot, mapping[ancestor], 0);
					
					switch (responsibleStyle)
					{
					case 2:
						this.DrawStagger(vo.isGraphicUnlocked, slot, 0);
						break;
					case 1:
						this.DrawStagger(vo.isGraphicUnlocked, mapping[ancestor], 1);
						break;
					default:
						break;
					}
				}
				else
				{
					// On a style conflict, mode 1 runs along the slot's row to the ancestor's x
					// and then vertically. A multi-ancestor slot also gets a stagger at that
					// corner.
					int existResponsibleStyle = occupied[ancestor];
					Utils.Assert(responsibleStyle != 0 && existResponsibleStyle != 0, "");
					this.DrawLine(vo.isGraphicUnlocked, slot, mapping[ancestor], 1);
					
					if(vo.ancestors.Count > 1)
					{
						this.DrawStagger2(vo.isGraphicUnlocked, new Vector2(mapping[ancestor].PosX, slot.PosY));
					}
				}
			}
		});
		
		// Shows sprites used in this pass and hides pooled leftovers.
		this.horizonLines.ForeachDeck(delegate(UISprite obj)
		{
			Utils.SetActive(obj.gameObject, true);
		});
		this.horizonLines.ForeachStorage(delegate(UISprite obj)
		{
			Utils.SetActive(obj.gameObject, false);
		});
		this.verticalLines.ForeachDeck(delegate(UISprite obj)
		{
			Utils.SetActive(obj.gameObject, true);
		});
		this.verticalLines.ForeachStorage(delegate(UISprite obj)
		{
			Utils.SetActive(obj.gameObject, false);
		});
		this.staggers.ForeachDeck(delegate(UISprite obj)
		{
			Utils.SetActive(obj.gameObject, true);
		});
		this.staggers.ForeachStorage(delegate(UISprite obj)
		{
			Utils.SetActive(obj.gameObject, false);
		});
	}
	
	/// <summary>
	/// Mode 0 on the same row and style is one straight line. Otherwise it draws three segments:
	/// out from the ancestor by addUp, left from the slot by slash, and a vertical between them.
	/// Since addUp + slash is one column pitch, the two horizontals meet when the slots are one
	/// pitch apart.
	/// </summary>
	private void DrawLine(bool isUnlocked, ResearchSlot from, ResearchSlot to, int mode)
	{
		Color color = isUnlocked ? this.unlockLineColor : this.lockedLineColor;
		// Unlocked lines sit one depth above the template and locked ones one below, so unlocked
		// lines overlap locked ones.
		int depthOffset = isUnlocked ? 1 : -1;
		
		if(mode == 0)
		{
			if(from.VO.style == to.VO.style && from.VO.row == to.VO.row)
			{
				this.DrawHorizonLine(from.PosX, to.PosX, from.PosY, color, depthOffset);
			}
			else
			{
				float addUp = this.intervalStub2.localPosition.x;
				float slash = this.intervalStub.localPosition.x - addUp;
				
				this.DrawHorizonLine(to.PosX, to.PosX + addUp, to.PosY, color, depthOffset);
				this.DrawHorizonLine(from.PosX, from.PosX - slash, from.PosY, color, depthOffset);
				this.DrawVerticalLine(to.PosY, from.PosY, to.PosX + addUp, color, depthOffset);
			}
		}
		else if(mode == 1)
		{
			this.DrawHorizonLine(to.PosX, from.PosX, from.PosY, color, depthOffset);
			this.DrawVerticalLine(to.PosY, from.PosY, to.PosX, color, depthOffset);
		}
		else
		{
			throw new NotSupportedException();
		}
	}
	
	/// <summary>
	/// Width grows by the thickness and x shifts left by half of it, so segments overlap at joints.
	/// From 300 to 100 with height 4 gives width 204 at x 98.
	/// </summary>
	private void DrawHorizonLine(float from, float to, float y, Color color, int depthOffset)
	{
		float real_from = from < to ? from : to;
		float real_to = from >= to ? from : to;
		
		UISprite sprite = this.horizonLines.Get();
		
		Utils.AddChildAndReset(this.horizonLineRoot, sprite.gameObject);
		sprite.depth = this.horizonLineTemplate.depth + depthOffset;
		sprite.color = color;
		sprite.width = Mathf.CeilToInt(real_to - real_from) + sprite.height;
		sprite.transform.localPosition = new Vector2(real_from - sprite.height / 2f, y);
	}
	
	/// <summary>
	/// Same as the horizontal case, with the thickness added to the height.
	/// </summary>
	private void DrawVerticalLine(float from, float to, float x, Color color, int depthOffset)
	{
		float real_from = from < to ? from : to;
		float real_to = from >= to ? from : to;
		
		UISprite sprite = this.verticalLines.Get();
		
		Utils.AddChildAndReset(this.verticalLineRoot, sprite.gameObject);
		sprite.depth = this.verticalLineTemplate.depth + depthOffset;
		sprite.color = color;
		sprite.height = Mathf.CeilToInt(real_to - real_from) + sprite.width;
		sprite.transform.localPosition = new Vector2(x, real_from - sprite.width / 2f);
	}

	/// <summary>
	/// Style 0 puts the joint at the slot's incoming turn point, style 1 at the ancestor's outgoing
	/// turn point, both at that slot's y.
	/// </summary>
	private void DrawStagger(bool isUnlocked, ResearchSlot where, int style)
	{
		float add_up = this.intervalStub2.localPosition.x;
		float slash = this.intervalStub.localPosition.x - add_up;
		
		switch(style)
		{
		case 0:
			DrawStagger2(isUnlocked, new Vector2(where.PosX - slash, where.PosY));
			break;
		case 1:
			DrawStagger2(isUnlocked, new Vector2(where.PosX + add_up, where.PosY));
			break;
		default:
			throw new NotSupportedException();
		}
	}
	
	private void DrawStagger2(bool isUnlocked, Vector2 pos)
	{
		int depthOffset = isUnlocked ? 1 : -1;
		
		UISprite sprite = this.staggers.Get();
		Utils.AddChildAndReset(this.staggerRoot, sprite.gameObject);
		sprite.transform.localPosition = pos;
		sprite.color = isUnlocked ? this.unlockStaggerColor : this.lockedStaggerColor;
		sprite.depth = this.staggerTemplate.depth + depthOffset;
	}
	
	/// <summary>
	/// For example, column 3 with pitch 200 and a row anchor at (50, -120) gives (450, -120). A
	/// style outside 1 to 4 throws.
	/// </summary>
	private Vector2 GetDesiredPosition(int col, int row, int style)
	{
		float localPosX = (col - 1) * this.intervalStub.localPosition.x;
		
		Transform subLayout = null;
		
		switch(style)
		{
		case 1:
			subLayout = layout1[row-1];
			break;
		case 2:
			subLayout = layout2[row-1];
			break;
		case 3:
			subLayout = layout3[row-1];
			break;
		case 4:
			subLayout = layout4[row-1];
			break;
		default:
			throw new NotSupportedException();
		}
		
		return new Vector2(localPosX + subLayout.localPosition.x, subLayout.localPosition.y);
	}
	
	//---------------------------------------------------
	
	private class Lazyman<T>
	{
		/// <summary>
		/// Objects live in deck while in use and in storage while idle; the pool never destroys
		/// them.
		/// </summary>
		public Func<T> creator;
		public List<T> deck = new List<T>();
		public List<T> storage = new List<T>();
		
		public void ForeachDeck(Action<T> proc)
		{
			foreach(T t in this.deck)
			{
				proc(t);
			}
		}

		public void ForeachStorage(Action<T> proc)
		{
			foreach(T t in this.storage)
			{
				proc(t);
			}
		}
		
		/// <summary>
		/// Reuses the most recently stored object if there is one, otherwise creates one; either
		/// way it joins deck.
		/// </summary>
		public T Get()
		{
			if(this.storage.Count > 0)
			{
				int index = this.storage.Count - 1;
				T t = this.storage[index];
				this.storage.RemoveAt(index);
				this.deck.Add(t);
				return t;
			}
			
			Utils.AssertNotNull(this.creator);
			T t2 = this.creator();
			this.deck.Add(t2);
			return t2;
		}
		
		/// <summary>
		/// Moves all of deck to storage without deactivating anything; callers hide storage with
		/// ForeachStorage.
		/// </summary>
		public void Flush()
		{
			this.storage.AddRange(this.deck);
			this.deck.Clear();
		}
	}
}
