/// <summary>
/// Binds Tupple&lt;string, Action&gt; to Lua under the type name TupeStrAction. Lua can construct
/// it empty or from a string and an Action and can read and write Item1. Item2 can only be assigned
/// or combined, because no getter is registered for it. Results follow the usual pattern of a true
/// flag followed by any values.
/// </summary>
public class Lua_Tupple_2_string_System_Action : SLua.LuaObject {
	public Lua_Tupple_2_string_System_Action() {}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(System.IntPtr l) {
		try {
			// lua_gettop counts every stack slot including the first, so argc 1 means no
			// constructor arguments and argc 3 means a string in slot 2 and a function in slot 3.
			int argc = LuaInterface.LuaDLL.lua_gettop(l);
			Tupple<System.String,System.Action> o;
			if(argc==1){
				o=new Tupple<System.String,System.Action>();
				SLua.LuaObject.pushValue(l,true);
				SLua.LuaObject.pushValue(l,o);
				return 2;
			}
			else if(argc==3){
				System.String a1;
				SLua.LuaObject.checkType(l,2,out a1);
				System.Action a2;
				SLua.LuaDelegation.checkDelegate(l,3,out a2);
				o=new Tupple<System.String,System.Action>(a1,a2);
				SLua.LuaObject.pushValue(l,true);
				SLua.LuaObject.pushValue(l,o);
				return 2;
			}
			// Any other count, such as argc 2, reaches this line and reports failure to Lua.
			return SLua.LuaObject.error(l,"New object failed.");
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Item1(System.IntPtr l) {
		try {
			Tupple<System.String,System.Action> self=(Tupple<System.String,System.Action>)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,self.Item1);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Item1(System.IntPtr l) {
		try {
			Tupple<System.String,System.Action> self=(Tupple<System.String,System.Action>)SLua.LuaObject.checkSelf(l);
			System.String v;
			SLua.LuaObject.checkType(l,2,out v);
			self.Item1=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_Item2(System.IntPtr l) {
		try {
			Tupple<System.String,System.Action> self=(Tupple<System.String,System.Action>)SLua.LuaObject.checkSelf(l);
			System.Action v;
			// checkDelegate returns an operation code with the delegate: 0 replaces Item2, 1 adds
			// v to its invocation list and 2 removes v. Any other code leaves Item2 unchanged but
			// still pushes true.
			int op=SLua.LuaDelegation.checkDelegate(l,2,out v);
			if(op==0)		self.Item2=v;
			else if(op==1)	self.Item2+=v;
			else if(op==2)	self.Item2-=v;
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	static public void reg(System.IntPtr l) {
		SLua.LuaObject.getTypeTable(l,"TupeStrAction");
		SLua.LuaObject.addMember(l,"Item1",get_Item1,set_Item1,true);
		// Passing null as the getter leaves Item2 settable from Lua but not readable.
		SLua.LuaObject.addMember(l,"Item2",null,set_Item2,true);
		SLua.LuaObject.createTypeMetatable(l,constructor, typeof(Tupple<System.String,System.Action>));
	}
}
