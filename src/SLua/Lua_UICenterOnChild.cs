/*
 * Registers UICenterOnChild with SLua under that name, with MonoBehaviour as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_UICenterOnChild : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"UICenterOnChild");
		createTypeMetatable(l,null, typeof(UICenterOnChild),typeof(UnityEngine.MonoBehaviour));
	}
}
