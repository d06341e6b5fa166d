/*
 * Exposes the static members of FTETriggerCondition to Lua scripts through SLua callbacks. Each
 * callback reads its arguments from the Lua stack, calls the matching static method or field, and
 * pushes true followed by any result. The callback returns the number of values it pushed. An
 * exception goes to error instead. reg must run against a Lua state before scripts use the type,
 * since it builds the type table and hands it to createTypeMetatable.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_FTETriggerCondition : LuaObject {
	public Lua_FTETriggerCondition() {
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			FTETriggerCondition o;
			o=new FTETriggerCondition();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			// Anything thrown while reading arguments or running the constructor ends here, and
			// the count returned by error becomes this callback's result.
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CheckForTriggerFTE_s(IntPtr l) {
		try {
			TriggerFTE a1;
			// Static methods take their first argument from stack slot 1, converted to TriggerFTE
			// before the call.
			checkEnum(l,1,out a1);
			FTETriggerCondition.CheckForTriggerFTE(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StartTriggerFTEWithoutCheck_s(IntPtr l) {
		try {
			TriggerFTE a1;
			checkEnum(l,1,out a1);
			FTETriggerCondition.StartTriggerFTEWithoutCheck(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CheckForLevelUnlockFTE_s(IntPtr l) {
		try {
			FTETriggerCondition.CheckForLevelUnlockFTE();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CheckForGameLevelUnlockFTE_s(IntPtr l) {
		try {
			System.Boolean a1;
			checkType(l,1,out a1);
			// This is the only wrapped method here with a result, so it returns 2 (the true flag
			// plus ret), while the void wrappers return 1.
			var ret=FTETriggerCondition.CheckForGameLevelUnlockFTE(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StartPreparedFTE_s(IntPtr l) {
		try {
			TriggerFTE a1;
			checkEnum(l,1,out a1);
			FTETriggerCondition.StartPreparedFTE(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isLevelUp(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,FTETriggerCondition.isLevelUp);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isLevelUp(IntPtr l) {
		try {
			System.Boolean v;
			// Setters read the new value from slot 2 rather than 1, unlike the static method
			// wrappers above.
			checkType(l,2,out v);
			FTETriggerCondition.isLevelUp=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_prepareToDoFTE(IntPtr l) {
		try {
			pushValue(l,true);
			// The enum field is cast to int and pushed as an enum value, so Lua receives the
			// number behind the TriggerFTE member.
			pushEnum(l,(int)FTETriggerCondition.prepareToDoFTE);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_prepareToDoFTE(IntPtr l) {
		try {
			TriggerFTE v;
			checkEnum(l,2,out v);
			FTETriggerCondition.prepareToDoFTE=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"FTETriggerCondition");
		addMember(l,CheckForTriggerFTE_s);
		addMember(l,StartTriggerFTEWithoutCheck_s);
		addMember(l,CheckForLevelUnlockFTE_s);
		addMember(l,CheckForGameLevelUnlockFTE_s);
		addMember(l,StartPreparedFTE_s);
		// The final false registers the property as static, backed by
		// FTETriggerCondition.isLevelUp rather than per-object state.
		addMember(l,"isLevelUp",get_isLevelUp,set_isLevelUp,false);
		addMember(l,"prepareToDoFTE",get_prepareToDoFTE,set_prepareToDoFTE,false);
		// Must come after every addMember call, because it finishes the table opened by
		// getTypeTable and attaches constructor as the way to create instances.
		createTypeMetatable(l,constructor, typeof(FTETriggerCondition));
	}
}
