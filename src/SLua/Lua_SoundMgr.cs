/*
 * Registers SoundMgr with SLua under that name, with MonoBehaviour as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_SoundMgr : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"SoundMgr");
		createTypeMetatable(l,null, typeof(SoundMgr),typeof(UnityEngine.MonoBehaviour));
	}
}
