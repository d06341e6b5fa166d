/*
 * Lets Lua scripts drive an FTEMask instance through the SLua binding layer. reg is run against a
 * Lua state to build the "FTEMask" type table: it opens the table, adds one entry per wrapped
 * method and one getter/setter pair per exposed field, then finishes the metatable. Calls from Lua
 * then land in the static wrappers below. Each wrapper takes the receiver from stack slot 1 with
 * checkSelf, reads its arguments from the following slots, calls the matching FTEMask member, and
 * pushes a success flag followed by any result. The wrappers keep no state of their own;
 * everything they read or change lives on the FTEMask object passed in from Lua.
 */
using System;
using LuaInterface;
using SLua;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Every stack read and write here goes through static helpers on the LuaObject base (checkSelf,
/// checkType, checkEnum, checkArray, pushValue, error, addMember). This class declares no fields.
/// </summary>
public class Lua_FTEMask : LuaObject {
	/// <summary>
	/// Run reg on a Lua state before any script uses FTEMask. getTypeTable opens the table that
	/// each following addMember writes into, and createTypeMetatable closes it. New members must be
	/// added between those two calls or they are not part of the registered type.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable (l,"FTEMask");
		// Method entries pass only the wrapper delegate, with no explicit Lua name. The field
		// entries further down pass an explicit string name together with their getter and setter.
		addMember (l,Awake);
		addMember (l,ResetNPCMask);
		addMember (l,NPCMaskShow);
		addMember (l,NPCMaskHide);
		addMember (l,NPCShow);
		addMember (l,NPCHide);
		addMember (l,NPCSpeak);
		addMember (l,OnSpeakFinished);
		addMember (l,HideAll);
		addMember (l,SetComicsPictureShow);
		addMember (l,NarrationSpeak);
		addMember (l,HideNarrationSpeak);
		addMember (l,ResetComics);
		addMember (l,BlockAll);
		addMember (l,SetMask);
		addMember (l,SetResponsbleUIName);
		addMember (l,ClearUIResponsbleCheck);
		addMember (l,ShowMask);
		addMember (l,HideMask);
		addMember (l,ShowComicsMask);
		addMember (l,HideComicsMask);
		addMember (l,AddTrigger);
		addMember (l,GetTrigger);
		addMember (l,SetHollowPos);
		addMember (l,HideHollow);
		addMember (l,HideArrow);
		addMember (l,SetArrowScreenPosition);
		addMember (l,FocusTrigger);
		addMember (l,SetResponsbleUITrigger);
		addMember (l,SetDragAnimation);
		addMember (l,HideDragAnimation);
		addMember (l,OnFTEClick);
		// The one static entry. Unlike every other method wrapper, AddTrigger_s never calls
		// checkSelf, so a Lua caller supplies no receiver for it.
		addMember (l,AddTrigger_s);
		// Each field entry binds a string name to a get_/set_ wrapper pair that reads or writes
		// the field of the same name on the instance given by checkSelf. Adding a field to Lua
		// means writing both wrappers and listing them here.
		addMember (l,"trSpineNpcLeft",get_trSpineNpcLeft,set_trSpineNpcLeft,true);
		addMember (l,"trSpineNpcRight",get_trSpineNpcRight,set_trSpineNpcRight,true);
		addMember (l,"wgtWords",get_wgtWords,set_wgtWords,true);
		addMember (l,"narrationWords",get_narrationWords,set_narrationWords,true);
		addMember (l,"sprTopMask",get_sprTopMask,set_sprTopMask,true);
		addMember (l,"sprBottomMask",get_sprBottomMask,set_sprBottomMask,true);
		addMember (l,"sprMask",get_sprMask,set_sprMask,true);
		addMember (l,"sprComicsMask",get_sprComicsMask,set_sprComicsMask,true);
		addMember (l,"texHollowMask",get_texHollowMask,set_texHollowMask,true);
		addMember (l,"fteCollider",get_fteCollider,set_fteCollider,true);
		addMember (l,"texArrow",get_texArrow,set_texArrow,true);
		addMember (l,"texDragHand",get_texDragHand,set_texDragHand,true);
		addMember (l,"pfbEfButtonFlows",get_pfbEfButtonFlows,set_pfbEfButtonFlows,true);
		addMember (l,"hollowRaidusPercent",get_hollowRaidusPercent,set_hollowRaidusPercent,true);
		addMember (l,"comicsPictures",get_comicsPictures,set_comicsPictures,true);
		addMember (l,"NpcBottomY",get_NpcBottomY,set_NpcBottomY,true);
		addMember (l,"NpcNormalY",get_NpcNormalY,set_NpcNormalY,true);
		addMember (l,"GeneralLeftOffset",get_GeneralLeftOffset,set_GeneralLeftOffset,true);
		addMember (l,"GeneralRightOffset",get_GeneralRightOffset,set_GeneralRightOffset,true);
		addMember (l,"IsSpeaking",get_IsSpeaking,set_IsSpeaking,true);
		addMember (l,"typing",get_typing,set_typing,true);
		addMember (l,"IsNarrationSpeaking",get_IsNarrationSpeaking,set_IsNarrationSpeaking,true);
		addMember (l,"narrationTyping",get_narrationTyping,set_narrationTyping,true);
		addMember (l,"interruptUIEvent",get_interruptUIEvent,set_interruptUIEvent,true);
		addMember (l,"forceNoTrigger",get_forceNoTrigger,set_forceNoTrigger,true);
		// constructor is handed over as the function for creating instances from Lua.
		// SingleInstanceComponent<FTEMask> is passed together with the FTEMask type as its base
		// type.
		createTypeMetatable(l,constructor, typeof(FTEMask),typeof(SingleInstanceComponent<FTEMask>));
	}

	/// <summary>
	/// The MonoPInvokeCallback attribute marks each wrapper as a LuaCSFunction callback reached
	/// from native Lua. Every wrapper takes the Lua state and returns how many values it left on
	/// the Lua stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		// Convention for every wrapper in this class: on success it pushes true, then any results,
		// and returns the count including that flag. Any exception is passed to error(l,e), and
		// its return value goes straight back to Lua as the wrapper's result.
		try {
			FTEMask o;
			// Reads nothing from the stack, so any arguments a Lua constructor call supplies are
			// ignored and the instance is built with the parameterless new.
			o=new FTEMask();
			pushValue(l,true);
			pushValue(l,o);
			// Two values reach Lua: the true flag and the new FTEMask object.
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Awake(IntPtr l) {
		try {
			// checkSelf reads the receiver from slot 1, which is why method arguments start at
			// slot 2. A missing or wrong receiver fails either in checkSelf or in the FTEMask
			// cast, and ends in the catch below.
			FTEMask self=(FTEMask)checkSelf(l);
			// Awake is called here as an ordinary method. Lua can therefore run its body at any
			// moment, separately from the engine's own call to it.
			self.Awake();
			pushValue(l,true);
			// Methods with no return value give Lua just the success flag, so the count is 1.
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetNPCMask(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			self.ResetNPCMask();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int NPCMaskShow(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			self.NPCMaskShow();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int NPCMaskHide(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			self.NPCMaskHide();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int NPCShow(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			// Slot 2 carries the Position enum and is read with checkEnum, not checkType. Slots 3
			// and 4 then carry the string and the boolean, in the order NPCShow declares them.
			FTEMask.Position a1;
			checkEnum(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			// Lua must pass the three values in exactly this slot order (Position, string,
			// boolean). The wrapper does no reordering or defaulting.
			self.NPCShow(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int NPCHide(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			// NPCHide needs only the Position enum from slot 2. No other argument is read.
			FTEMask.Position a1;
			checkEnum(l,2,out a1);
			self.NPCHide(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int NPCSpeak(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			FTEMask.Position a1;
			checkEnum(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			// The third NPCSpeak argument is read as an Int32, unlike NPCShow whose third argument
			// is a Boolean. Calls that mix up the two methods pass the wrong type in slot 4.
			System.Int32 a3;
			checkType(l,4,out a3);
			// The Position, string and Int32 are passed through unchanged. Any range rule on the
			// integer is left to FTEMask.NPCSpeak.
			self.NPCSpeak(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnSpeakFinished(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// OnSpeakFinished is exposed as a normal call, so Lua can invoke this handler itself
			// with any Int32 from slot 2. The wrapper adds no check that a speech is actually
			// running.
			self.OnSpeakFinished(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int HideAll(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			self.HideAll();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetComicsPictureShow(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			System.Int32 a1;
			// SetComicsPictureShow reads an Int32 from slot 2, a Boolean from slot 3 and a String
			// from slot 4. The Lua call must follow exactly that order.
			checkType(l,2,out a1);
			System.Boolean a2;
			checkType(l,3,out a2);
			System.String a3;
			checkType(l,4,out a3);
			self.SetComicsPictureShow(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int NarrationSpeak(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			// Only the narration text from slot 2 is passed. HideNarrationSpeak below is the
			// matching no-argument call.
			self.NarrationSpeak(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int HideNarrationSpeak(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			self.HideNarrationSpeak();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ResetComics(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			self.ResetComics();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int BlockAll(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			// BlockAll, like HideAll and ResetComics above, takes no arguments beyond the
			// receiver.
			self.BlockAll();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetMask(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			System.Boolean a1;
			// SetMask takes a single Boolean from slot 2.
			checkType(l,2,out a1);
			self.SetMask(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetResponsbleUIName(IntPtr l) {
		try {
			// Overload dispatch: argc is the number of values on the stack, including the
			// receiver. matchType uses it to test whether slot 2 holds the type of each candidate
			// overload.
			int argc = LuaDLL.lua_gettop(l);
			// The string overload is tested first. A value that matches String always takes this
			// branch, and only other values are tried against List<String>.
			if(matchType(l,argc,2,typeof(System.String))){
			FTEMask self=(FTEMask)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			self.SetResponsbleUIName(a1);
			pushValue(l,true);
			return 1;
			}
			else if(matchType(l,argc,2,typeof(List<System.String>))){
			FTEMask self=(FTEMask)checkSelf(l);
			List<System.String> a1;
			checkType(l,2,out a1);
			self.SetResponsbleUIName(a1);
			pushValue(l,true);
			return 1;
			}
			// Neither type matched. Unlike the catch path, this branch returns false and a message
			// as two ordinary values, so Lua callers that care must test the first result.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ClearUIResponsbleCheck(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			// ClearUIResponsbleCheck takes no arguments. It is the no-argument counterpart to the
			// SetResponsbleUIName and SetResponsbleUITrigger calls.
			self.ClearUIResponsbleCheck();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowMask(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			System.Single a1;
			// ShowMask, HideMask, ShowComicsMask and HideComicsMask each read one Single from slot
			// 2 and pass it on unchanged. No sign or range check happens here.
			checkType(l,2,out a1);
			self.ShowMask(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int HideMask(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			System.Single a1;
			checkType(l,2,out a1);
			self.HideMask(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowComicsMask(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			System.Single a1;
			checkType(l,2,out a1);
			self.ShowComicsMask(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int HideComicsMask(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			System.Single a1;
			checkType(l,2,out a1);
			self.HideComicsMask(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddTrigger(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			FTETrigger a2;
			// The FTETrigger in slot 3 is read with the generic checkType<FTETrigger>. That is the
			// form this class uses for object-typed arguments, while strings, numbers and booleans
			// use the non-generic checkType.
			checkType<FTETrigger>(l,3,out a2);
			// This instance AddTrigger takes a string and an existing FTETrigger. It is separate
			// from the static five-argument AddTrigger reached through AddTrigger_s.
			self.AddTrigger(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetTrigger(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			// GetTrigger is looked up by the string from slot 2. The returned value is pushed
			// after the flag, so Lua receives it as its second result.
			var ret=self.GetTrigger(a1);
			pushValue(l,true);
			pushValue(l,ret);
			// Two values are returned because this is a method with a result; void wrappers return
			// 1.
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetHollowPos(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			Vector2 a1;
			// SetHollowPos reads a Vector2 from slot 2 and a Single from slot 3.
			checkType(l,2,out a1);
			System.Single a2;
			checkType(l,3,out a2);
			self.SetHollowPos(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int HideHollow(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			// HideHollow, HideArrow and HideDragAnimation each take no arguments.
			self.HideHollow();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int HideArrow(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			self.HideArrow();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetArrowScreenPosition(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			Vector2 a1;
			// SetArrowScreenPosition reads a single Vector2 from slot 2.
			checkType(l,2,out a1);
			self.SetArrowScreenPosition(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int FocusTrigger(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			FTETrigger a1;
			// FocusTrigger takes the FTETrigger object from slot 2 first and a Boolean from slot 3
			// second.
			checkType<FTETrigger>(l,2,out a1);
			System.Boolean a2;
			checkType(l,3,out a2);
			self.FocusTrigger(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetResponsbleUITrigger(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			List<System.String> a1;
			// Only the List<String> form is accepted here. There is no matchType dispatch like the
			// one in SetResponsbleUIName, so a plain string is not routed to another overload.
			checkType(l,2,out a1);
			self.SetResponsbleUITrigger(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetDragAnimation(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			FTETrigger a1;
			// Two FTETrigger objects are read, slot 2 then slot 3, and passed to SetDragAnimation
			// in that same order. Swapping them on the Lua side swaps them in the call.
			checkType<FTETrigger>(l,2,out a1);
			FTETrigger a2;
			checkType<FTETrigger>(l,3,out a2);
			self.SetDragAnimation(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int HideDragAnimation(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			self.HideDragAnimation();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnFTEClick(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			// Lets Lua fire the click handling directly, without any input event, and with no
			// arguments.
			self.OnFTEClick();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddTrigger_s(IntPtr l) {
		// No checkSelf here, so the five arguments occupy slots 1 to 5: a string, a GameObject, an
		// Int32 and two Vector3 values.
		try {
			System.String a1;
			checkType(l,1,out a1);
			UnityEngine.GameObject a2;
			checkType<UnityEngine.GameObject>(l,2,out a2);
			System.Int32 a3;
			checkType(l,3,out a3);
			UnityEngine.Vector3 a4;
			checkType(l,4,out a4);
			UnityEngine.Vector3 a5;
			checkType(l,5,out a5);
			// Calls the static AddTrigger on the FTEMask type. No FTEMask instance is involved in
			// this call.
			FTEMask.AddTrigger(a1,a2,a3,a4,a5);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_trSpineNpcLeft(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.trSpineNpcLeft);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_trSpineNpcLeft(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			UnityEngine.Transform v;
			checkType<UnityEngine.Transform>(l,2,out v);
			// Assigning a Transform rebinds the field to another object. It does not move or
			// change the previously referenced Transform.
			self.trSpineNpcLeft=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_trSpineNpcRight(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.trSpineNpcRight);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_trSpineNpcRight(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			UnityEngine.Transform v;
			checkType<UnityEngine.Transform>(l,2,out v);
			self.trSpineNpcRight=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_wgtWords(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.wgtWords);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_wgtWords(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			UIWidget[] v;
			// Array-typed fields use checkArray instead of checkType. The array built from the Lua
			// value replaces the whole wgtWords array, not individual elements.
			checkArray(l,2,out v);
			self.wgtWords=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_narrationWords(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.narrationWords);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_narrationWords(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			UIWidget v;
			// narrationWords is a single UIWidget, so it is read with checkType<UIWidget>, unlike
			// the wgtWords array above.
			checkType<UIWidget>(l,2,out v);
			self.narrationWords=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_sprTopMask(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.sprTopMask);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_sprTopMask(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			UISprite v;
			checkType<UISprite>(l,2,out v);
			// sprTopMask, sprBottomMask, sprMask and sprComicsMask are all UISprite references.
			// Each setter swaps the reference only.
			self.sprTopMask=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_sprBottomMask(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.sprBottomMask);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_sprBottomMask(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			UISprite v;
			checkType<UISprite>(l,2,out v);
			self.sprBottomMask=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_sprMask(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.sprMask);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_sprMask(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			UISprite v;
			checkType<UISprite>(l,2,out v);
			self.sprMask=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_sprComicsMask(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.sprComicsMask);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_sprComicsMask(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			UISprite v;
			checkType<UISprite>(l,2,out v);
			self.sprComicsMask=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_texHollowMask(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.texHollowMask);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_texHollowMask(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			UITexture v;
			checkType<UITexture>(l,2,out v);
			// texHollowMask is a UITexture reference, read with checkType<UITexture>.
			self.texHollowMask=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fteCollider(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.fteCollider);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_fteCollider(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			UnityEngine.GameObject v;
			checkType<UnityEngine.GameObject>(l,2,out v);
			// fteCollider and texArrow both hold GameObject references. texDragHand below holds a
			// Transform instead.
			self.fteCollider=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_texArrow(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.texArrow);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_texArrow(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			UnityEngine.GameObject v;
			checkType<UnityEngine.GameObject>(l,2,out v);
			self.texArrow=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_texDragHand(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.texDragHand);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_texDragHand(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			UnityEngine.Transform v;
			checkType<UnityEngine.Transform>(l,2,out v);
			self.texDragHand=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_pfbEfButtonFlows(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.pfbEfButtonFlows);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_pfbEfButtonFlows(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			UnityEngine.GameObject[] v;
			// pfbEfButtonFlows is also an array and goes through checkArray. The whole
			// GameObject[] is replaced in one assignment.
			checkArray(l,2,out v);
			self.pfbEfButtonFlows=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_hollowRaidusPercent(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.hollowRaidusPercent);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_hollowRaidusPercent(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			// The Single is stored exactly as passed. This wrapper does no clamping to any
			// percentage range.
			self.hollowRaidusPercent=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_comicsPictures(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.comicsPictures);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_comicsPictures(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			List<LoadTexture> v;
			// The List<LoadTexture> is read with plain checkType rather than checkArray. The list
			// obtained from slot 2 replaces the field as a whole.
			checkType(l,2,out v);
			self.comicsPictures=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_NpcBottomY(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.NpcBottomY);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_NpcBottomY(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			// NpcBottomY and NpcNormalY are Singles written without any check or ordering rule
			// between the two.
			self.NpcBottomY=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_NpcNormalY(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.NpcNormalY);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_NpcNormalY(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.NpcNormalY=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_GeneralLeftOffset(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.GeneralLeftOffset);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_GeneralLeftOffset(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			UnityEngine.Vector3 v;
			// Vector3 is a value type, so the getter gives Lua a copy of the current offset.
			// Changing GeneralLeftOffset or GeneralRightOffset therefore needs a call to the
			// setter with the full vector.
			checkType(l,2,out v);
			self.GeneralLeftOffset=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_GeneralRightOffset(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.GeneralRightOffset);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_GeneralRightOffset(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			UnityEngine.Vector3 v;
			checkType(l,2,out v);
			self.GeneralRightOffset=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsSpeaking(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsSpeaking);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsSpeaking(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			// IsSpeaking is writable from Lua. A script can overwrite the flag directly,
			// independently of NPCSpeak or OnSpeakFinished.
			self.IsSpeaking=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_typing(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.typing);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_typing(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			TypewriterEffect v;
			checkType<TypewriterEffect>(l,2,out v);
			// typing holds a TypewriterEffect component reference. The setter only swaps which
			// component the field points to.
			self.typing=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsNarrationSpeaking(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsNarrationSpeaking);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsNarrationSpeaking(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			// IsNarrationSpeaking and narrationTyping repeat the boolean-plus-TypewriterEffect
			// accessor shape of IsSpeaking and typing, with the same direct assignment.
			self.IsNarrationSpeaking=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_narrationTyping(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.narrationTyping);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_narrationTyping(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			TypewriterEffect v;
			checkType<TypewriterEffect>(l,2,out v);
			self.narrationTyping=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_interruptUIEvent(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.interruptUIEvent);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_interruptUIEvent(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			// interruptUIEvent is a plain boolean. Setting it here has no side effect in this
			// wrapper; any effect comes from how FTEMask reads it later.
			self.interruptUIEvent=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_forceNoTrigger(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.forceNoTrigger);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_forceNoTrigger(IntPtr l) {
		try {
			FTEMask self=(FTEMask)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			// forceNoTrigger follows the same pattern: the Boolean from slot 2 is stored, and the
			// wrapper returns only the success flag.
			self.forceNoTrigger=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
}
