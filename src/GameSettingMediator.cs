/*
 * Builds the rows of a settings screen and hands them to GameSettingView. Each row is a
 * GameSettingInfo whose delegates write straight into App.GameSettingMgr, so a change takes effect
 * as soon as the player makes it. OnRegister wires the view's button callbacks and subscribes to
 * the gift-code reply, and OnRemove saves preferences and unsubscribes. OnOpen rebuilds settingMap
 * on every open: sound, battle detail, scene detail, auto-translate targets and app language. It
 * also adds account buttons chosen by platform flags. A language change goes through a confirm
 * dialog that either restarts the app or restores the check marks.
 */
using System;
using System.Collections.Generic;
using common;
using GDSKit;
using proto_structs;
using UnityEngine;

/// <summary>
/// Mediator bound to GameSettingView, reached through the View property of the base class.
/// </summary>
public class GameSettingMediator:Mediator<GameSettingView>
{
	/// <summary>
	/// Keys of settingMap; OnOpen creates one list per key, and OnChangeLanguage finds the language
	/// rows again through SYSTEM_LANGUAGE_NAME.
	/// </summary>
	public const string SOUND_GROUP_NAME = "music";

	public const string BATTLE_GROUP_NAME = "battle_performance";

	public const string SCENE_GROUP_NAME = "scene_performance";

    public const string TRANSLATION_LANUGUAGE_NAME = "translate.title";

	public const string SYSTEM_LANGUAGE_NAME = "changelang.title";
	
	public GameSettingMediator() {

	}

	public override void OnRegister()
	{
		base.OnRegister();
		// All view callbacks are assigned before View.Init runs.
		View.hdlBtnWebsiteClicked = OnBtnWebsiteClicked;
		View.hdlBtnFaceBookClicked = OnBtnFaceBookClicked;
		View.hdlBtnTwitterClicked = OnBtnTwitterClicked;
		View.hdlBtnForumClicked = OnBtnForumClicked;
		View.hldCDKeyClicked = OnSendCDKey;
		View.Init();
		// Paired with UnRegisterProto in OnRemove, so OnRecvCDKeyUseRlst stops receiving CDKEY_USE
		// replies once the mediator is removed.
		RegisterProto();
    }

    /// <summary>
    /// Shared by OnOpen, which fills it, and the cancel branch of OnChangeLanguage, which edits the
    /// isChecked flags of its language rows in place.
    /// </summary>
    private Dictionary<string, List<GameSettingMgr.GameSettingInfo>> settingMap = new Dictionary<string, List<GameSettingMgr.GameSettingInfo>>();
    public override void OnOpen(object param)
	{
		base.OnOpen(param);

        // Clear must come first because Dictionary.Add throws on a duplicate key, so a second
        // OnOpen would fail without it.
        settingMap.Clear();
        settingMap.Add(SOUND_GROUP_NAME, new List<GameSettingMgr.GameSettingInfo>());
        settingMap.Add(BATTLE_GROUP_NAME, new List<GameSettingMgr.GameSettingInfo>());
        settingMap.Add(SCENE_GROUP_NAME, new List<GameSettingMgr.GameSettingInfo>());
        settingMap.Add(TRANSLATION_LANUGUAGE_NAME, new List<GameSettingMgr.GameSettingInfo>());
        settingMap.Add(SYSTEM_LANGUAGE_NAME, new List<GameSettingMgr.GameSettingInfo>());

        // 声音设置
        // BGM
        GameSettingMgr.GameSettingInfo bgmInfo = new GameSettingMgr.GameSettingInfo();
		bgmInfo.name = DI18n.T("dialog.setting.background_music");
		bgmInfo.group = 0;
		bgmInfo.isRadio = false;
		bgmInfo.isChecked = App.GameSettingMgr.BgmOpened;
		// The manager keeps volume as an int from 0 to 100, while the row uses a 0 to 1 float. For
		// example, 75 becomes 0.75, and a slider value of 0.755 goes back as (int)75.5 = 75, since
		// the cast truncates.
		bgmInfo.orgPbVal = (float)App.GameSettingMgr.BgmVolume / 100f;
		bgmInfo.valueSetHandler = delegate(float val) {
			App.GameSettingMgr.BgmVolume = (int)(val * 100);
		};
		bgmInfo.selectHandler = delegate(bool isChecked) {
			App.GameSettingMgr.BgmOpened = isChecked;
		};
		// Reads the manager on each call, so the text follows whatever valueSetHandler last
		// stored.
		bgmInfo.getDescHandler = delegate() {
			return App.GameSettingMgr.BgmVolume.ToString();	
		};
		
		settingMap [SOUND_GROUP_NAME].Add(bgmInfo);

		// SE
		GameSettingMgr.GameSettingInfo seInfo = new GameSettingMgr.GameSettingInfo();
		seInfo.name = DI18n.T("dialog.setting.sound_effect");
		seInfo.group = 0;
		seInfo.isRadio = false;
		seInfo.isChecked = App.GameSettingMgr.SoundEffectOpened;
		seInfo.orgPbVal = (float)App.GameSettingMgr.SoundEffectVolume / 100f;
		seInfo.valueSetHandler = delegate(float val) {
			App.GameSettingMgr.SoundEffectVolume = (int)(val * 100);
		};
		seInfo.selectHandler = delegate(bool isChecked) {
			App.GameSettingMgr.SoundEffectOpened = isChecked;
		};
		seInfo.getDescHandler = delegate() {
			return App.GameSettingMgr.SoundEffectVolume.ToString();	
		};
			  
		settingMap [SOUND_GROUP_NAME].Add(seInfo);


		// 战斗画面
		GameSettingMgr.GameSettingInfo battleLowInfo = new GameSettingMgr.GameSettingInfo();
		battleLowInfo.name = DI18n.T("dialog.setting.low");
		battleLowInfo.desc = DI18n.T("dialog.setting.battle_performance_low");
		// Battle levels are 1, 2 and 3 in group 2; exactly one row is checked when
		// BattleDetailLevel is one of these.
		battleLowInfo.group = 2;
		battleLowInfo.isRadio = true;
		battleLowInfo.isChecked = App.GameSettingMgr.BattleDetailLevel == 1;
		battleLowInfo.isRecommended = App.GameSettingMgr.RecommendedBattleDetailLevel == 1;
		// Acts only when checked, so a radio row being unchecked as another is picked does not
		// overwrite the new level.
		battleLowInfo.selectHandler = delegate(bool isChecked) {
			if (isChecked) {
				App.GameSettingMgr.BattleDetailLevel = 1;
			}
		};
		settingMap [BATTLE_GROUP_NAME].Add(battleLowInfo);
		
		GameSettingMgr.GameSettingInfo battleMidInfo = new GameSettingMgr.GameSettingInfo();
		battleMidInfo.name = DI18n.T("dialog.setting.middle");
		battleMidInfo.desc = DI18n.T("dialog.setting.battle_performance_middle");
		battleMidInfo.group = 2;
		battleMidInfo.isRadio = true;
		battleMidInfo.isChecked = App.GameSettingMgr.BattleDetailLevel == 2;
		battleMidInfo.isRecommended = App.GameSettingMgr.RecommendedBattleDetailLevel == 2;
		battleMidInfo.selectHandler = delegate(bool isChecked) {
			if (isChecked) {
				App.GameSettingMgr.BattleDetailLevel = 2;
			}
		};
		settingMap [BATTLE_GROUP_NAME].Add(battleMidInfo);
		
		GameSettingMgr.GameSettingInfo battleHighInfo = new GameSettingMgr.GameSettingInfo();
		battleHighInfo.name = DI18n.T("dialog.setting.high");
		battleHighInfo.desc = DI18n.T("dialog.setting.battle_performance_high");
		battleHighInfo.group = 2;
		battleHighInfo.isRadio = true;
		battleHighInfo.isChecked = App.GameSettingMgr.BattleDetailLevel == 3;
		battleHighInfo.isRecommended = App.GameSettingMgr.RecommendedBattleDetailLevel == 3;
		battleHighInfo.selectHandler = delegate(bool isChecked) {
			if (isChecked) {
				App.GameSettingMgr.BattleDetailLevel = 3;
			}
		};
		settingMap [BATTLE_GROUP_NAME].Add(battleHighInfo);
		
		// 场景画面
		GameSettingMgr.GameSettingInfo sceneLowInfo = new GameSettingMgr.GameSettingInfo();
		sceneLowInfo.name = DI18n.T("dialog.setting.low");
		sceneLowInfo.desc = DI18n.T("dialog.setting.scene_performance_low");
		// Same pattern as the battle rows, in group 3 and driven by SceneDetailLevel and
		// RecommendedSceneDetailLevel.
		sceneLowInfo.group = 3;
		sceneLowInfo.isRadio = true;
		sceneLowInfo.isChecked = App.GameSettingMgr.SceneDetailLevel == 1;
		sceneLowInfo.isRecommended = App.GameSettingMgr.RecommendedSceneDetailLevel == 1;
		sceneLowInfo.selectHandler = delegate(bool isChecked) {
			if (isChecked) {
				App.GameSettingMgr.SceneDetailLevel = 1;
			}
		};
		settingMap [SCENE_GROUP_NAME].Add(sceneLowInfo);
		
		GameSettingMgr.GameSettingInfo sceneMidInfo = new GameSettingMgr.GameSettingInfo();
		sceneMidInfo.name = DI18n.T("dialog.setting.middle");
		sceneMidInfo.desc = DI18n.T("dialog.setting.scene_performance_middle");
		sceneMidInfo.group = 3;
		sceneMidInfo.isRadio = true;
		sceneMidInfo.isChecked = App.GameSettingMgr.SceneDetailLevel == 2;
		sceneMidInfo.isRecommended = App.GameSettingMgr.RecommendedSceneDetailLevel == 2;
		sceneMidInfo.selectHandler = delegate(bool isChecked) {
			if (isChecked) {
				App.GameSettingMgr.SceneDetailLevel = 2;
			}
		};
		settingMap [SCENE_GROUP_NAME].Add(sceneMidInfo);
		
		GameSettingMgr.GameSettingInfo sceneHighInfo = new GameSettingMgr.GameSettingInfo();
		sceneHighInfo.name = DI18n.T("dialog.setting.high");
		sceneHighInfo.desc = DI18n.T("dialog.setting.scene_performance_high");
		sceneHighInfo.group = 3;
		sceneHighInfo.isRadio = true;
		sceneHighInfo.isChecked = App.GameSettingMgr.SceneDetailLevel == 3;
		sceneHighInfo.isRecommended = App.GameSettingMgr.RecommendedSceneDetailLevel == 3;
		sceneHighInfo.selectHandler = delegate(bool isChecked) {
			if (isChecked) {
				App.GameSettingMgr.SceneDetailLevel = 3;
			}
		};
        settingMap[SCENE_GROUP_NAME].Add(sceneHighInfo);

        // 翻译语言设置
        int i;
        // The predicate accepts every row, so this returns the whole language_settings table.
        List<language_settings> languageInfos =  language_settings.Find(delegate(language_settings g) {
            return true;
        });
        for (i = 0; i < languageInfos.Count; ++i)
        {
            Locale targetLocale = (Locale)languageInfos[i].lang_id;
            // The current app locale gets no translate row, so this group has one entry fewer than
            // languageInfos when that locale is in the table.
            if (targetLocale == App.ProxyMgr.ApplicationProxy.ApplicationLocale)
            {
                continue;
            }
            GameSettingMgr.GameSettingInfo lanInfo = new GameSettingMgr.GameSettingInfo();
            lanInfo.isRadio = true;
            lanInfo.localeInfo = targetLocale;
            lanInfo.isChecked = App.GameSettingMgr.IsAutoTranslate(targetLocale);
            lanInfo.isRecommended = false;
            
             // The key is built from the lower-cased enum name, so a Locale named Abc looks up
             // "dialog.setting.translate.abc".
             lanInfo.name = DI18n.T("dialog.setting.translate." + targetLocale.ToString().ToLower());
             lanInfo.desc = string.Empty;
             // targetLocale is declared inside the loop body, so each delegate captures its own
             // locale and not the last one.
             lanInfo.selectHandler = delegate(bool isChecked)
            {
                // Called with both true and false, so unchecking a row turns auto-translation off
                // for that locale.
                App.GameSettingMgr.SetAutoTranslate(targetLocale, isChecked);
			};
            settingMap[TRANSLATION_LANUGUAGE_NAME].Add(lanInfo);
        }

        //NOTE: 语言设置入口
        for (i = 0; i < languageInfos.Count; ++i)
        {
            // Every table language gets a row here, including the current one, which starts
            // checked; the rows end up as radio rows in group 5.
            GameSettingMgr.GameSettingInfo lanInfo = new GameSettingMgr.GameSettingInfo();
            lanInfo.isRadio = false;
            lanInfo.localeInfo = (Locale) languageInfos[i].lang_id;
            lanInfo.isChecked = lanInfo.localeInfo == App.ProxyMgr.ApplicationProxy.ApplicationLocale;
            lanInfo.isRecommended = false;
            lanInfo.group = 5;
            lanInfo.isRadio = true;
            // Uses lang_content from the table as the label instead of a translation key.
            lanInfo.name = languageInfos[i].lang_content;
            lanInfo.desc = string.Empty;
            lanInfo.selectHandler = delegate(bool isChecked)
            {
                if (isChecked)
                {
                    // lanInfo is read when the click happens, and each iteration has its own
                    // lanInfo, so the row's own locale is passed.
                    OnChangeLanguage(lanInfo.localeInfo);
                    
                }
            };
            settingMap[SYSTEM_LANGUAGE_NAME].Add(lanInfo);
        }
		
		// The first call draws the general settings into the main scroll region; the second draws
		// the view's own notification map into its separate region.
		View.RefreshGameSettings(settingMap, this.View.scrollRegion, this.View.dragContent, this.View._groups);
		View.RefreshGameSettings(View.GetNotiSettingMap(), View.scrollRegionNotification, View.dragContentNotification, View._groupsNotification);
		
		// 账户信息
		List<GameSettingMgr.AccountInfo> accountInfos = new List<GameSettingMgr.AccountInfo>();
		// Bit test on the platform flags; each set flag adds one account button, and with neither
		// set an empty list reaches RefreshAccountInfos.
		if((PlatformManager.Instance.PlatformSDK.GetFlag() & GamePlatform.PlatformFlag.HasUserCenter) > 0) {
			GameSettingMgr.AccountInfo acc = new GameSettingMgr.AccountInfo();
			acc.desc = DI18n.T("dialog.setting.user_center");
			acc.btnDesc = DI18n.T("button.user_center");
			acc.onClickHandler = delegate() {
				// Opens the user center with the realm id cast to int and the player id.
				PlatformManager.Instance.PlatformSDK.OpenUserCenter((int)App.ProxyMgr.PlayerProxy.player.realmId, App.ProxyMgr.PlayerProxy.playerId);
			};
			accountInfos.Add(acc);
		}
		
		if((PlatformManager.Instance.PlatformSDK.GetFlag() & GamePlatform.PlatformFlag.HasLogoutBtn) > 0) {
			GameSettingMgr.AccountInfo acc = new GameSettingMgr.AccountInfo();
			acc.desc = DI18n.T("dialog.setting.quit_game");
			acc.btnDesc = DI18n.T("button.quit_game");
			acc.onClickHandler = delegate() {
				PlatformManager.Instance.PlatformSDK.Logout();
			};
			accountInfos.Add(acc);
		}
		View.RefreshAccountInfos(accountInfos);
		View.RefreshOfficalInfo(App.GameSettingMgr.officalInfo);
    }

    /// <summary>
    /// Does nothing when the chosen locale is already the current one; otherwise asks for
    /// confirmation first.
    /// </summary>
    private void OnChangeLanguage(Locale locale)
    {
        Locale cLocale = App.ProxyMgr.ApplicationProxy.ApplicationLocale;
        if (cLocale != locale)
        {
            App.GUIMgr.OpenDialog(GUIDialogId.DoubleConfirm, new Tupple<string, System.Action, Action>(DI18n.T("dialog.setting.changelang.confirm"), delegate()
            {
                // ChangeLocale runs before Restart, so the locale is already changed when the
                // restart begins.
                App.ProxyMgr.ApplicationProxy.ChangeLocale(locale);
                App.Restart(LoadingLogProxy.RestartReason.ChangeLanguage);
            }, delegate()
            {
                    // 恢复
                    if (settingMap != null && settingMap.ContainsKey(SYSTEM_LANGUAGE_NAME))
                    {
                        // Cancel branch: the check marks are recomputed from the unchanged app
                        // locale and the group is redrawn, so the row the player clicked is no
                        // longer shown as selected.
                        List<GameSettingMgr.GameSettingInfo> infoList =
                         settingMap[SYSTEM_LANGUAGE_NAME];
                        for (int i = 0; i < infoList.Count; ++i)
                        {
                            GameSettingMgr.GameSettingInfo info = infoList[i];
                            info.isChecked = info.localeInfo == App.ProxyMgr.ApplicationProxy.ApplicationLocale;
                        }

                        View.RefreshSettingData(SYSTEM_LANGUAGE_NAME, infoList, View._groups);
                    }
            }), null, null, GUIMgr.GUIDialogWaitOption.WaitForAnimLockOnly);
        }
    }
	
	public override void OnRemove()
	{
		// Saves everything the row delegates changed while the screen was open, then sends the
		// notification settings, before unsubscribing.
		App.GameSettingMgr.SaveToPref();
		App.ProxyMgr.NotificationProxy.SendAllNotificationSetting();

		UnRegisterProto();
		base.OnRemove();
	}
	
	
	private void RegisterProto(){
		App.SocketMgr.AddListener(ResponseId.CDKEY_USE, OnRecvCDKeyUseRlst);
	}
	
	private void UnRegisterProto(){
		App.SocketMgr.RmListener(ResponseId.CDKEY_USE, OnRecvCDKeyUseRlst);	
	}
	
	private void OnRecvCDKeyUseRlst(object param){
		RpUseCDKey rlst = param as RpUseCDKey; 
		// Status 0 shows a success toaster, 1 and 2 open error dialogs, and 3 or any other value
		// shows nothing.
		switch ( rlst.status){
		case 0:// success
			App.GUIMgr.ShowTextToaster(DI18n.T("toaster.giftcode"),-1,false);
			break;
		case 1:// cdkey is wrong
			App.GUIMgr.OpenConfirmation(DI18n.T("errors.giftcode.wrong"),null);
			break;
		case 2:// cdkey is used
			App.GUIMgr.OpenConfirmation(DI18n.T("errors.giftcode.used"),null);
			break;
		case 3:
			break;
			
		}
	}
	
	private void OnBtnWebsiteClicked() {
		// Each link button opens the matching address from officalInfo in the system browser.
		Application.OpenURL(App.GameSettingMgr.officalInfo.website);
	}
	
	private void OnBtnFaceBookClicked() {
		Application.OpenURL(App.GameSettingMgr.officalInfo.facebook);
	}
	
	private void OnBtnTwitterClicked() {
		Application.OpenURL(App.GameSettingMgr.officalInfo.twitter);
	}
	
	private void OnBtnForumClicked() {
		Application.OpenURL(App.GameSettingMgr.officalInfo.forum);
	}
	
	private void OnSendCDKey(string cdkey){
		// Null or empty input returns without sending a request.
		if(string.IsNullOrEmpty(cdkey)){
			return;
		}
		RqUseCDKey rq = RequestVO.Create<RqUseCDKey>();
		rq.cdkey =  cdkey;
		// Sends the request with its own sequence number; the reply comes back through
		// OnRecvCDKeyUseRlst.
		App.SocketMgr.SendProto ( RequestId.H_GET_USE_CDKEY, rq.rqData.seqNum, rq,true);		
	}

}
