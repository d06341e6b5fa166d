using System;
using SLua;
using LuaInterface;

public class Lua_LuaUtils : LuaObject {
	static public void reg(IntPtr l) {
		// Exposes the static methods to Lua under the table name LuaUtils.
		getTypeTable(l,"LuaUtils");
		addMember(l,DecodeResponse_s);
		addMember(l,EncodeRequest_s);
		addMember(l,GetGDSRows_s);
		createTypeMetatable(l,null, typeof(LuaUtils));
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DecodeResponse_s(IntPtr l) {
		try {
			System.Int32 a1;
			checkType(l,1,out a1);
			SLua.ByteArray a2;
			checkType(l,2,out a2);
			var ret=LuaUtils.DecodeResponse(a1,a2);
			// Returns true and then the result to Lua. An exception goes to error instead.
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int EncodeRequest_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			SLua.LuaTable a2;
			checkType(l,2,out a2);
			var ret=LuaUtils.EncodeRequest(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetGDSRows_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			var ret=LuaUtils.GetGDSRows(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
}
