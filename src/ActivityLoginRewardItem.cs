/*
 * Displays one slot of the login reward grid. Init binds the slot index and creates its drop item
 * once. UpdateInfo reads that slot from the login proxy and sets the icon and count, the VIP
 * double marker, and the highlight, claimable and claimed overlays.
 */
using GDSKit;
using proto_structs;
using UnityEngine;

    public class ActivityLoginRewardItem : MonoBehaviour
    {
        public UISprite sprAlreadyGet;
        public UISprite sprAlreadyGetMask;

        public GameObject vipRoot;
        public UILabel lblVipLevel;
        public UILabel lblVipGetCount;
        
        public GameObject dropItemRoot;
        public UILabel lblItemCount;

        public GameObject effectHighlight;
        public GameObject effectCanClaim;
        

        private DropItem dropItem;
        private int nRewardIndex;

        public void Init(int index, GameObject dropItemTemplate)
        {
            // The guard means calling Init again on a reused item only changes the index, instead
            // of adding another drop item.
            if (dropItem == null)
            {
                GameObject dropObj = Instantiate(dropItemTemplate);
                dropObj.SetActive(true);
                Utils.AddChildAndReset(dropItemRoot.gameObject, dropObj);
                dropItem = dropObj.GetComponent<DropItem>();
            }
            nRewardIndex = index;
        }

        public void UpdateInfo()
        {
            // 设置数据
            AccReward reward = App.ProxyMgr.ActivityLoginProxy.GetRewardByIndex(nRewardIndex);
            if (reward == null)
            {
                // An index past the reward list leaves the item showing whatever it showed before.
                return;
            }
            lblItemCount.text = "X" + reward.rewards.num;
            DropItemVO dropItemVO = DropItemVO.CreatDropItemVO(reward.rewards, DropItemVO.DropStyle.NoCount);
            if (dropItemVO != null)
            {
                dropItem.SetData(dropItemVO);
            }            
            // The VIP badge shows only for rewards with nonzero times, and its count label is
            // always X2.
            vipRoot.gameObject.SetActive(reward.times != 0);
            lblVipLevel.text = reward.level.ToString();
            lblVipGetCount.text = "X2";

            // The highlight is dropped once the slot is claimed, so a claimed highlighted reward
            // shows only the claimed overlays.
            effectHighlight.gameObject.SetActive(reward.highlight && !App.ProxyMgr.ActivityLoginProxy.IsRewardClaimed(nRewardIndex));
            effectCanClaim.gameObject.SetActive(App.ProxyMgr.ActivityLoginProxy.IsRewardCanCliaimedToday(nRewardIndex));
            sprAlreadyGet.gameObject.SetActive(App.ProxyMgr.ActivityLoginProxy.IsRewardClaimed(nRewardIndex));
            sprAlreadyGetMask.gameObject.SetActive(App.ProxyMgr.ActivityLoginProxy.IsRewardClaimed(nRewardIndex));            
        }
    }
