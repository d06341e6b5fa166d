/*
 * Registers GeneralProps with SLua under that name, with MonoBehaviour as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_GeneralProps : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"GeneralProps");
		createTypeMetatable(l,null, typeof(GeneralProps),typeof(UnityEngine.MonoBehaviour));
	}
}
