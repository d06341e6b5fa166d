using System;
using SLua;
using LuaInterface;

public class Lua_LuaResMananger : LuaObject {
	/// <summary>
	/// Exposes the static methods to Lua under the table name LuaResMananger.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"LuaResMananger");
		addMember(l,LoadPrefab_s);
		addMember(l,LoadTextAsset_s);
		createTypeMetatable(l,null, typeof(LuaResMananger));
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int LoadPrefab_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			UnityEngine.GameObject a2;
			checkType(l,2,out a2);
			var ret=LuaResMananger.LoadPrefab(a1,a2);
			// Returns two values to Lua, true and then the result. Any exception is reported
			// through error instead.
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int LoadTextAsset_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			var ret=LuaResMananger.LoadTextAsset(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
}
