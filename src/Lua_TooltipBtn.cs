/// <summary>
/// Binds TooltipBtn, a MonoBehaviour, to Lua with read-write tooltip and msg properties. Each
/// getter pushes true and the value, and each setter reads the new value from slot 2, assigns it
/// and pushes only true.
/// </summary>
public class Lua_TooltipBtn : SLua.LuaObject {
	public Lua_TooltipBtn() {}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_tooltip(System.IntPtr l) {
		try {
			TooltipBtn self=(TooltipBtn)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			// The cast selects the pushValue overload for UnityEngine.Object rather than a generic
			// one.
			SLua.LuaObject.pushValue(l, (UnityEngine.Object)(self.tooltip));
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_tooltip(System.IntPtr l) {
		try {
			TooltipBtn self=(TooltipBtn)SLua.LuaObject.checkSelf(l);
			Tooltip v;
			// The generic checkType converts slot 2 to a Tooltip; a value of another type throws
			// and becomes a Lua error.
			SLua.LuaObject.checkType<Tooltip>(l,2,out v);
			self.tooltip=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_msg(System.IntPtr l) {
		try {
			TooltipBtn self=(TooltipBtn)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.msg);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_msg(System.IntPtr l) {
		try {
			TooltipBtn self=(TooltipBtn)SLua.LuaObject.checkSelf(l);
			System.String v;
			SLua.LuaObject.checkType(l,2,out v);
			self.msg=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	static public void reg(System.IntPtr l) {
		SLua.LuaObject.getTypeTable(l,"TooltipBtn");
		SLua.LuaObject.addMember(l,"tooltip",get_tooltip,set_tooltip,true);
		SLua.LuaObject.addMember(l,"msg",get_msg,set_msg,true);
		// No constructor is passed, so Lua cannot create a TooltipBtn directly; MonoBehaviour is
		// given as the base type for the metatable.
		SLua.LuaObject.createTypeMetatable(l,null, typeof(TooltipBtn),typeof(UnityEngine.MonoBehaviour));
	}
}
