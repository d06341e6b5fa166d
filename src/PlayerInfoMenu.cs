/*
 * Fills the player info panel: name, level, experience bar, icon, camp, VIP level and power, plus
 * the server clock, date and glory unlock effect. Init sets the fixed text and time labels, and
 * SetData fills the rest from a player record and the experience bounds of the current level.
 * Clicks open the player info or VIP dialogs, and the panel slides in from the left by its own
 * width.
 */
using proto_structs;
using UnityEngine;


public class PlayerInfoMenu : ChromeIconsMenu
{
        public UILabel lblPower;
        public UILabel lblFixPower;
        public UILabel lblTitle;
        public UILabel lblLevel;
        public UISprite sprCamp;
        public UISprite sprIcon;
        public Color colEnergyFront;
        public Color colEnergyEnd;
        public UIProgressBar pgbExp;
        public UILabel lblVIPLevel;// vip
        public GameObject GloryCanUnlockEff;
        public UILabel lblClock;
        public UILabel lblDate;

        public GameObject playerHead;
        public GameObject objVipIcon;

        public void Init()
        {
            lblFixPower.text = DI18n.T("common.power");
            lblFixPower.GetComponent<GUIAnchor>().ForceUpdateLayouts();

            lblClock.text = App.ProxyMgr.ApplicationProxy.GetServerClock();
            lblDate.text = App.ProxyMgr.ApplicationProxy.GetServerDate();
        } 

        public void SetData(RpPlayer playerInfo, int curLvExp, int nextLvExp, int vipLevel)
        {
            this.lblTitle.text = playerInfo.name;
            lblLevel.text = playerInfo.level + "";
            // Progress is the fraction of this level's experience span already earned; for exp
            // 1500 with bounds 1000 and 2000, the bar shows 0.5.
            pgbExp.value = ((long)playerInfo.exp - curLvExp) / (float)(nextLvExp - curLvExp);            
            sprIcon.spriteName = App.ProxyMgr.PlayerInfoProxy.GetPlayerIconSpriteName(PlayerIconType.Head, playerInfo.icon);
            // The camp enum value is used directly as an index into RankListProxy.CampIcon.
            sprCamp.spriteName = RankListProxy.CampIcon[(int)playerInfo.campType];
            lblVIPLevel.text = vipLevel.ToString();
            lblPower.text = UILabel.FormateNumberText(App.ProxyMgr.MarchTeamProxy.GetPlayerPower().ToString(), UILabel.NumShowType.Full);
        
            int gloryLevel = (int)App.ProxyMgr.PlayerProxy.GetGloryDat("MyRank");			
            // The glory effect is refreshed as part of each SetData call.
            UpdateCanUnlockGloryUI();
        }

        public void UpdateCanUnlockGloryUI()
        {
            // The "NeedNotify" glory value is unboxed as bool, so it has to be stored as one.
            var can_unlock = (bool)App.ProxyMgr.PlayerProxy.GetGloryDat("NeedNotify");
            GloryCanUnlockEff.SetActive(can_unlock);
        }

        public override void InitMenu(Chrome chrome)
        {
            base.InitMenu(chrome);

            var anchor = GetComponent<GUIAnchor>();
            var closingX = anchor.Width;
            openingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this), new Vector2(-closingX, 0f), new Vector2(0, 0f), openDuration);
            closingAnim = new GUIAnchorSlideAnimation(Utils.GetLayoutFromGUIView(this), new Vector2(0, 0f), new Vector2(-closingX, 0f), closeDuration);
        }
        
        /// <summary>
        /// Opens the player info dialog with the local player's own ID.
        /// </summary>
        public void OnPlayerIconClicked()
        {           
             //玩家信息
              App.GUIMgr.OpenDialog(GUIDialogId.PlayerInfo, App.ProxyMgr.PlayerProxy.player.id);            
        }

        public void OnVIPClick()
        {
            App.GUIMgr.OpenDialog(GUIDialogId.VIPDetail);
        }
}
