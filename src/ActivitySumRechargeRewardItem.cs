/*
 * Renders one reward-tier row of the cumulative-recharge list. UpdataData rebinds the row to a
 * tier index: it reads the required amount, progress text, rewards and state from
 * ActivitySumRechargeProxy. It grows a pool of drop-item instances from the given template, shows
 * exactly one of the recharge, claim or claimed buttons, and assigns the click handlers. Rows are
 * reused for different tiers, so every call overwrites all of this state. A successful claim calls
 * OnClaimRewardSucc, which plays a sound and shows reward toasters.
 */
using System.Collections.Generic;
using UnityEngine;
using proto_structs;

public class ActivitySumRechargeRewardItem : MonoBehaviour
{
	public UILabel lblTitleGoldNum;
	public UILabel lblTitleProgress;
	public UIButton btnGotoRecharge;
	public UILabel lblGotoRecharge;
	public UIButton btnClaim;
	public UILabel lblClaim;
	public UIButton btnClaimed;
	public UILabel lblClaimed;
	public GameObject objRewardListRoot;
	/// <summary>
	/// Instances are only added, never destroyed; extras beyond a tier's reward count are hidden.
	/// </summary>
	private List<GameObject> dropItemList = new List<GameObject>();
	private GameObject dropitemTemplate;
	/// <summary>
	/// Read by the click handlers when clicked, so a rebound row claims its newest tier.
	/// </summary>
	private int rewardRank;

	/// <summary>
	/// Handlers are assigned with = rather than +=, so reusing the row for another tier replaces
	/// them instead of stacking them.
	/// </summary>
	public void UpdataData(GameObject template, int rank)
	{
		UILocalizer.LocalizeByName(transform);

		rewardRank = rank;
		dropitemTemplate = template;
		lblGotoRecharge.text = DI18n.T ("button.recharge");
		lblClaim.text = DI18n.T ("button.claim");
		lblClaimed.text = DI18n.T ("button.claimed");
		btnClaimed.isEnabled = false;

		lblTitleGoldNum.text = App.ProxyMgr.ActivitySumRechargeProxy.GetRewardListNeedRechargeByRank(rewardRank).ToString();
		lblTitleProgress.text = App.ProxyMgr.ActivitySumRechargeProxy.GetProgressTextByRank(rewardRank);

		List<Reward> rewards = App.ProxyMgr.ActivitySumRechargeProxy.GetRewardsByRank(rewardRank);
		if(dropItemList.Count < rewards.Count)
		{
			// Example: 2 existing instances and 4 rewards create instances at index 2 and 3,
			// placed at x 360 and 540.
			int needCreateCnt = rewards.Count - dropItemList.Count;
			int existCnt = dropItemList.Count;
			for(int i = 0; i < needCreateCnt; i++)
			{
				int itemIndex = i + existCnt;
				GameObject go = GameObject.Instantiate(dropitemTemplate) as GameObject;
				Utils.AddChildAndReset(objRewardListRoot, go, true);
				// Instances are spaced 180 units apart horizontally by index.
				go.transform.localPosition = new Vector3(itemIndex * 180, 0, 0);
				dropItemList.Add(go);
			}
		}

		for(int i = 0; i < dropItemList.Count; i++)
		{
			GameObject go = dropItemList[i];
			DropItem di = go.GetComponent<DropItem>();
			if(i < rewards.Count)
			{
				go.SetActive(true);
				DropItemVO vo = DropItemVO.CreatDropItemVO (rewards[i], DropItemVO.DropStyle.CountBelowIcon, true);
				di.SetData(vo);
			}
			else
			{
				go.SetActive(false);
			}
		}

		ActivitySumRechargeProxy.RewardState state = App.ProxyMgr.ActivitySumRechargeProxy.GetRewardStateByRank(rewardRank);
		// The three states are exclusive, so exactly one button is visible.
		btnGotoRecharge.gameObject.SetActive(state == ActivitySumRechargeProxy.RewardState.CannotClaim);
		btnClaim.gameObject.SetActive(state == ActivitySumRechargeProxy.RewardState.CanClaim);
		btnClaimed.gameObject.SetActive(state == ActivitySumRechargeProxy.RewardState.Claimed);

		// Closes the activity dialog first and opens the payment dialog only from the afterClosed
		// callback.
		UIEventListener.Get (btnGotoRecharge.gameObject).onClick = delegate(GameObject go) {
			GUIMgr.GUIDialogCloseRequest request = new GUIMgr.GUIDialogCloseRequest();
			request.dialogId = GUIDialogId.ActivityDialog;
			request.afterClosed = () => 
			{
				App.GUIMgr.OpenDialog(GUIDialogId.Payment,null,null,null,GUIMgr.GUIDialogWaitOption.Inherited);
			};
			App.GUIMgr.CloseDialog(request);
		};

		UIEventListener.Get (btnClaim.gameObject).onClick = delegate(GameObject go) {
			// Only a success callback is passed; a failed claim changes nothing in this row.
			App.ProxyMgr.ActivitySumRechargeProxy.RequestClaimReward(rewardRank, () =>{
				OnClaimRewardSucc();
			});
		};
	}

	private void OnClaimRewardSucc()
	{
		App.SoundMgr.Play("se_other_reward", -1);
		MailRewardToaster.MailAttachmentToasterInfo info = new MailRewardToaster.MailAttachmentToasterInfo ();
		// Rewards are read again from the proxy when the claim succeeds, for the tier this row is
		// bound to then.
		List<Reward> rewards = App.ProxyMgr.ActivitySumRechargeProxy.GetRewardsByRank(rewardRank);
		List<string> generalList = new List<string>();
		foreach(Reward reward in rewards)
		{
			// Each general reward gets its own toaster, shown after the combined toaster for all
			// other rewards.
			if(reward.type == ItemType.ITEM_GENERAL)
			{
				generalList.Add(reward.name);
			}
			else
			{
				DropItemVO vo = DropItemVO.CreatDropItemVO (reward, DropItemVO.DropStyle.CountBelowIcon, true);
				info.dropVOs.Add (vo);
			}
		}
		info.title = DI18n.T ("toaster.claim_login_reward");
		App.GUIMgr.ShowToaster (info);
		foreach(string generalName in generalList)
		{
			App.GUIMgr.ShowToaster (new GainGeneralToaster.GainGeneralToasterInfo (generalName));
		}
	}
}
