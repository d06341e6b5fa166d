/*
 * Gathers the static reg methods of generated Lua wrapper classes into one array of Action<IntPtr>
 * delegates. Each entry is a method group converted to a delegate, so adding a wrapped type means
 * adding its Lua_… class's reg here. The list covers .NET generic collections and strings,
 * BattleV3 battle types, managers, NGUI-style widgets and tweens, and game UI and data types.
 */
using System;

namespace SLua
{
    /// <summary>
    /// The LuaBinder attribute marks this class for SLua so that it can find the class and call
    /// GetBindList.
    /// </summary>
    [LuaBinder(3)]
    public class BindCustom
    {
        /// <summary>
        /// Builds a new array on every call. Each delegate takes an IntPtr that the caller
        /// supplies.
        /// </summary>
        public static Action<IntPtr>[] GetBindList()
        {
            // The array is returned as written, so a caller sees the entries in this order. When
            // adding an entry, keep it next to related types: nested types such as
            // DropItemVO_DropType already follow their outer type.
            Action<IntPtr>[] list =
        {
           
       
global::Lua_System_Collections_Generic_List_1_int.reg,
global::Lua_System_Collections_Generic_Dictionary_2_int_string.reg,
global::Lua_System_Collections_Generic_Dictionary_2_int_int.reg,
global::Lua_System_Collections_Generic_Dictionary_2_string_System_Object.reg,
global::Lua_System_Collections_Generic_Dictionary_2_string_string.reg,
global::Lua_System_String.reg,
global::Lua_System_Collections_Generic_List_1_EventDelegate.reg,
global::Lua_Tupple_2_string_System_Action.reg,
global::Lua_BattleV3_Instruction.reg,
global::Lua_BattleV3_IdleInstruction.reg,
global::Lua_BattleV3_MoveInstruction.reg,
global::Lua_BattleV3_CastSkillInstruction.reg,
global::Lua_BattleV3_DamageInstruction.reg,
global::Lua_BattleV3_DeadInstruction.reg,
global::Lua_System_Collections_Generic_List_1_BattleV3_Instruction.reg,
global::Lua_BattleV3_BattlePlayerToLua.reg,
global::Lua_BattleV3_BattleInputToLua.reg,
global::Lua_System_Collections_Generic_List_1_BattleV3_BattleInputToLua.reg,
global::Lua_BattleV3_FighterAttr.reg,
global::Lua_BattleV3_FighterAttrType.reg,
global::Lua_BattleV3_SkillContext.reg,
global::Lua_BattleV3_FighterState.reg,
global::Lua_LuaUtils.reg,
global::Lua_LuaNetWorkManager.reg,
global::Lua_LuaResMananger.reg,
global::Lua_TimerManager.reg,
global::Lua_LuaEventManager.reg,
global::Lua_Utils.reg,
global::Lua_App.reg,
global::Lua_GUIMgr.reg,
global::Lua_SoundMgr.reg,
global::Lua_UIRect.reg,
global::Lua_UIPanel.reg,
global::Lua_UIWidget.reg,
global::Lua_UIWidgetContainer.reg,
global::Lua_UIButtonColor.reg,
global::Lua_UIButton.reg,
global::Lua_UILabel.reg,
global::Lua_UIBasicSprite.reg,
global::Lua_UISprite.reg,
global::Lua_UIGrid.reg,
global::Lua_ListView.reg,
global::Lua_UITexture.reg,
global::Lua_GridView.reg,
global::Lua_UIProgressBar.reg,
global::Lua_UIToggle.reg,
global::Lua_UIEventListener.reg,
global::Lua_UITweener.reg,
global::Lua_TweenScale.reg,
global::Lua_TweenPosition.reg,
global::Lua_TweenAlpha.reg,
global::Lua_UIScrollView.reg,
global::Lua_ScrollView.reg,
global::Lua_SymmetrySprite.reg,
global::Lua_UICenterOnChild.reg,
global::Lua_EventDelegate.reg,
global::Lua_DI18n.reg,
global::Lua_UILocalizer.reg,
global::Lua_LoadTexture.reg,
global::Lua_SortingOrderOffset.reg,
global::Lua_DropItem.reg,
global::Lua_DropItemVO.reg,
global::Lua_DropItemVO_DropType.reg,
global::Lua_DropItemVO_DropStyle.reg,
global::Lua_ItemUseFunc.reg,
global::Lua_FTETriggerCondition.reg,
global::Lua_FTEMask.reg,
global::Lua_AppEnv.reg,
global::Lua_GeneralProps.reg,
global::Lua_TooltipBtn.reg,
global::Lua_EquipmentProxy.reg,
global::Lua_UIScorllChangingItem.reg,
global::Lua_MailRewardToaster_MailAttachmentToasterInfo.reg,
global::Lua_GainGeneralToaster_GainGeneralToasterInfo.reg,
global::Lua_AllianceGift.reg,
global::Lua_ActivityType.reg,
global::Lua_GUIDialogId.reg,
global::Lua_RewardToaster_RewardToasterInfo.reg,
global::Lua_RewardToaster_QuestRewardToasterInfo.reg
        };
            // The returned array is not cached, so callers can change it without affecting later
            // calls.
            return list;
        }
    }
}
