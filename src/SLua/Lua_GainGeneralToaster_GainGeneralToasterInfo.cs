/*
 * Registers GainGeneralToaster.GainGeneralToasterInfo with SLua under that dotted name, with
 * Toaster.ToasterInfo as its base type.
 */
using System;
using LuaInterface;
using SLua;

public class Lua_GainGeneralToaster_GainGeneralToasterInfo : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"GainGeneralToaster.GainGeneralToasterInfo");
		createTypeMetatable(l,null, typeof(GainGeneralToaster.GainGeneralToasterInfo),typeof(Toaster.ToasterInfo));
	}
}
