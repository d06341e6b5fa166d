/*
 * Registers EquipmentProxy with SLua under that name, with Proxy as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_EquipmentProxy : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"EquipmentProxy");
		createTypeMetatable(l,null, typeof(EquipmentProxy),typeof(Proxy));
	}
}
