/*
 * Supplies a virtual ListView with battle report rounds and draws each row from a pool of
 * BattleReportListItem objects. It tracks which rows are fully stretched and which show their
 * detail part. It runs a Go tween that expands or collapses one row at a time. On every tick the
 * tween updates a shared progress value, the list is reloaded, and the heights are asked for
 * again. Init must run before SetData, because SetData reloads the list through the handlers that
 * Init registers.
 */
using proto_structs;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using UnityEngine;
using System.Linq;

public class BattleReportListView : MonoBehaviour
{
	List<BattleReportRoundInfo> mBattleRoundList;

	private Queue<BattleReportListItem> mPool = new Queue<BattleReportListItem>();

	/// <summary>
	/// Indexes of rows that are fully stretched; GetItemHeight and UpdateItem both read this set.
	/// </summary>
	private HashSet<int> mStretchData = new HashSet<int>();

	/// <summary>
	/// Indexes of rows whose detail part is shown, restored onto a reused item in UpdateItem.
	/// </summary>
	private HashSet<int> mDetailData = new HashSet<int>();

    /// <summary>
    /// Panel of every item ever instantiated, added once at creation, so RefreshPanel reaches
    /// pooled items too.
    /// </summary>
    public HashSet<UIPanel> testAllPanel = new HashSet<UIPanel>();

    public ListView listView;
	public BattleReportListItem reportItemTemplate;

	GameObject mCoordModel;

	/// <summary>
	/// Index of the row being animated, or -1 when idle; while it is 0 or more, stretch and shrink
	/// clicks are ignored.
	/// </summary>
	private int mCurIndex = -1;

	public float animationTime = 0.3f;

	private float mCurPercent = 0f;

	GoTween m_numScrollTween;

	/// <summary>
	/// Total scroll needed to bring the stretching row to the top, and the part already applied, so
	/// each tick moves only the difference.
	/// </summary>
	float mNeedScrollViewMove;
	float mCurMove;

	private bool isMass;

    public Action<string> hdlOnPlayerClicked;
    public Action<int> hdlOnReplayBtnClicked;

    public void Init()
    {
        listView.getItemCountHandler = GetItemCount;
        listView.getItemHeightHandler = GetItemHeight;
		listView.getItemHandler = GetItem;
		listView.returnItemHandler = ReturnItem;
		listView.updateItemDataHandler = UpdateItem;

		reportItemTemplate.Init();
    }

    /// <summary>
    /// Clears the stretch and detail sets, so every row of a new report starts collapsed; with zero
    /// or one round the scroll view is switched off.
    /// </summary>
    public void SetData(List<BattleReportRoundInfo> roundList, bool isMass, GameObject coordModel)
	{
		this.isMass = isMass;

		ResetCachingData();

		mStretchData.Clear();
		mDetailData.Clear();

		mCoordModel = coordModel;
		mBattleRoundList = roundList;

		if (mBattleRoundList.Count <= 1)
		{
			listView.gameObject.GetComponent<UIScrollView>().enabled = false;
		}
		else
		{
			listView.gameObject.GetComponent<UIScrollView>().enabled = true;
		}

		listView.ReloadData();
		RefreshPanel();

		listView.gameObject.SetActive(false); //强制把panel的alpha设置成0 防止ListView的SetWithPanel顶不掉上次的缓存
		listView.gameObject.SetActive(true);
    }

	/// <summary>
	/// Removes any running tween and returns the progress, index and scroll counters to idle, so
	/// the next animation starts from zero.
	/// </summary>
	private void ResetCachingData()
	{
		if (m_numScrollTween != null)
		{
			Go.removeTween(m_numScrollTween);
			m_numScrollTween = null;
		}

		mCurPercent = 0;
		mCurIndex = -1;
        mNeedScrollViewMove = 0;
        mCurMove = 0;
	}

	int GetItemCount()
	{
		return mBattleRoundList.Count;
	}

	/// <summary>
	/// The cases are checked in order: a single-round list, a stretched row, the animating row at
	/// its interpolated height, then a collapsed row; 22 is added to every case, so a collapsed row
	/// takes 256.
	/// </summary>
	float GetItemHeight(int index)
	{
		float height = 0;

		if(mBattleRoundList.Count == 1)
		{
			height = 870;
		}
		else if (mStretchData.Contains(index))
		{
			height = 932;
		}
		else if (mCurIndex == index)
		{
			height = BattleReportListItem.GetItemHeight(mCurPercent);
		}
		else
		{
			height = 234;
		}

		return height + 22;
	}

	private void UpdateItem(GameObject obj, int index)
	{
		BattleReportListItem item = obj.GetComponent<BattleReportListItem>();

		bool isShowDetail = false;
		if (mDetailData.Contains(index))
		{
			isShowDetail = true;
		}

		item.isShowDetail = isShowDetail;
		// With one round the item gets index -1; its expand percent is 1 when stretched, the live
		// progress when animating, and 0 otherwise.
		item.SetData(mBattleRoundList[index], isMass, mCoordModel, mBattleRoundList.Count > 1 ? index : -1, mStretchData.Contains(index), mStretchData.Contains(index) ? 1 : (mCurIndex == index ? mCurPercent : 0));

		item.GetComponent<UIPanel>().RebuildAllDrawCalls();
	}

	/// <summary>
	/// Maps a displayed index to its object and is kept in step by GetItem and ReturnItem;
	/// ShowDetailInfo looks rows up here.
	/// </summary>
	Dictionary<int, GameObject> listItemDic = new Dictionary<int, GameObject>();

	private void ReturnItem(GameObject obj, int index)
	{
		if (listItemDic.ContainsKey(index))
		{
			listItemDic.Remove(index);
		}

		Utils.SetActive(obj, false);
		BattleReportListItem item = obj.GetComponent<BattleReportListItem>();

		mPool.Enqueue(item);
	}

    /// <summary>
    /// Handlers are assigned only when an item is instantiated, so later changes to the public
    /// click actions never reach items that already exist.
    /// </summary>
    private GameObject GetItem(int index)
    {
		BattleReportListItem item = null;
		if (mPool.Count > 0)
		{
			item = mPool.Dequeue();
        }
        else
        {
            GameObject itemObj = GameObject.Instantiate(reportItemTemplate.gameObject);
			item = itemObj.GetComponent<BattleReportListItem>();
			item.hdlOnShrinkBtnClicked = OnBtnShrinkClicked;
			item.hdlOnStretchBtnClicked = OnBtnStretchClicked;
			item.hdlOnPlayerClicked = hdlOnPlayerClicked;
            item.hdlOnReplayBtnClicked = hdlOnReplayBtnClicked;
            item.hdlOnDetailBtnClicked = OnBtnDetalClciked;

            testAllPanel.Add(item.GetComponent<UIPanel>());
        }

		if (!listItemDic.ContainsKey(index))
		{
			listItemDic.Add(index, (item.gameObject));
		}

		Utils.SetActive(item.gameObject, true);
		return item.gameObject;
    }

	private void OnBtnStretchClicked(int index)
	{
		if (mStretchData.Contains(index))
			return;

		if (mCurIndex >= 0)
			return;

		beginAnimation(true, index);
	}

	private void OnBtnShrinkClicked(int index)
	{
		if (!mStretchData.Contains(index))
			return;

		if (mCurIndex >= 0)
			return;

		beginAnimation(false, index);
	}

	/// <summary>
	/// Only records the detail state, so a reused item can restore it; the list is not reloaded
	/// here.
	/// </summary>
	private void OnBtnDetalClciked(bool isShowDetail, int index)
	{
		if (isShowDetail)
		{
			if (!mDetailData.Contains(index))
			{
				mDetailData.Add(index);
			}
		}
		else
		{
			if (mDetailData.Contains(index))
			{
				mDetailData.Remove(index);
			}
		}
	}

	/// <summary>
	/// Stretching detaches the panel and measures the scroll needed. Shrinking removes the row from
	/// the stretched set at once, so its height follows mCurPercent down to the collapsed size.
	/// </summary>
	void beginAnimation(bool isStretch, int index)
	{
		mCurIndex = index;

		GoTweenConfig config = new GoTweenConfig();

		if (isStretch)
		{
			listView.SetWithPanel(false);
			mNeedScrollViewMove = listView.GetItemToTopMove(index);
		}
		else
		{
			mStretchData.Remove(mCurIndex);

			if (mDetailData.Contains(mCurIndex))
			{
				mDetailData.Remove(mCurIndex);
			}
		}

		listView.StopMove();
		var floatProp = new FloatCallbackTweenProterty(0, 1, (percent) => {

			bool isFinish = false;

			// Snaps near-complete progress to 1 so the finishing branch is sure to run.
			if (percent >= 0.99)
			{
				percent = 1;
				isFinish = true;
			}

			if (isStretch)
			{
				mCurPercent = percent;
			}
			else
			{
				// A shrink runs the progress backwards: a tween value of 0.25 gives 0.75.
				mCurPercent = 1 - percent;
			}

			if (isFinish == true)
			{

				if (isStretch)
				{
					mStretchData.Add(mCurIndex);
				}

				// Once finished, a stretched row's height comes from mStretchData instead of the
				// animation path.
				mCurIndex = -1;

			}

			//拖动滚动列表
			if (isStretch)
            {
				// For example, with a needed move of 300 and progress 0.5, the target is 150; if
				// 100 was already applied, the list moves by 50.
				float tempNeedScrollViewMove = mCurPercent * mNeedScrollViewMove;
				float dMove= tempNeedScrollViewMove - mCurMove;
				listView.MoveScrollView(new Vector3(0, dMove, 0));
				mCurMove = tempNeedScrollViewMove;
			}

			listView.ReloadData();

			if (isFinish)
			{
				listView.SetWithPanel(true);
                RefreshPanel();

				ResetCachingData();
			}

		}, false);

		config.addTweenProperty(floatProp);

		m_numScrollTween = Go.to(transform, animationTime, config);
	}

   private void RefreshPanel()
   {
        foreach (UIPanel p in testAllPanel)
        {
            p.SetDirty();
            p.Refresh();
        }
   }

	/// <summary>
	/// Acts only on the animating row or a single-round list, and only if that row is currently
	/// displayed; OnDetailClicked is called only when the state differs.
	/// </summary>
	public void ShowDetailInfo(int index, bool isShowDetail)
    {
		if (mCurIndex == index || (mBattleRoundList != null && mBattleRoundList.Count == 1))
        {
			if (listItemDic.ContainsKey(index))
			{
				GameObject obj = listItemDic[index];
				BattleReportListItem item = obj.GetComponent<BattleReportListItem>();

				if (isShowDetail != item.isShowDetail)
				{
					item.OnDetailClicked();
				}
			}
		}

	}	
}
