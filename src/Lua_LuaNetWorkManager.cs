/*
 * Exposes two static LuaNetWorkManager calls to Lua. SendProto takes six positional arguments, and
 * GetRequestVOSeqNum returns one value after the success flag.
 */
using System;
using SLua;
using LuaInterface;

public class Lua_LuaNetWorkManager : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"LuaNetWorkManager");
		addMember(l,SendProto_s);
		addMember(l,GetRequestVOSeqNum_s);
		createTypeMetatable(l,null, typeof(LuaNetWorkManager));
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SendProto_s(IntPtr l) {
		try {
			System.Int32 a1;
			// Arguments are read strictly by position, from 1 to 6, because a static wrapper has
			// no self. In order they are an Int32, a UInt32, a ByteArray and a Boolean, then
			// success and failure callbacks converted from Lua functions.
			checkType(l,1,out a1);
			System.UInt32 a2;
			checkType(l,2,out a2);
			SLua.ByteArray a3;
			checkType(l,3,out a3);
			System.Boolean a4;
			checkType(l,4,out a4);
			SocketMgr.SuccessCallback a5;
			LuaDelegation.checkDelegate(l,5,out a5);
			SocketMgr.FailCallbak a6;
			LuaDelegation.checkDelegate(l,6,out a6);
			LuaNetWorkManager.SendProto(a1,a2,a3,a4,a5,a6);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetRequestVOSeqNum_s(IntPtr l) {
		try {
			// Takes no arguments. The result follows the true flag, so Lua receives two values.
			var ret=LuaNetWorkManager.GetRequestVOSeqNum();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
}
