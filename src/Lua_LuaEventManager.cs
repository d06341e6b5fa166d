/*
 * Exposes LuaEventManager's static PostCSEvent to Lua.
 */
using System;
using SLua;
using LuaInterface;

public class Lua_LuaEventManager : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"LuaEventManager");
		addMember(l,PostCSEvent_s);
		createTypeMetatable(l,null, typeof(LuaEventManager));
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PostCSEvent_s(IntPtr l) {
		try {
			System.String a1;
			// A static wrapper has no self, so the event name is at stack index 1. checkParams
			// collects every argument from index 2 onward into an object array.
			checkType(l,1,out a1);
			System.Object[] a2;
			checkParams(l,2,out a2);
			LuaEventManager.PostCSEvent(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
}
