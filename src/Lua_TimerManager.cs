/// <summary>
/// Exposes TimerManager to Lua through SLua. reg builds a type table named TimerManager, adds the
/// instance wrappers and Instance_s, and creates the metatable with constructor. Every instance
/// wrapper reads self from stack slot 1 and its arguments from slot 2 onward, then calls the C#
/// method. It then pushes true followed by any result and returns the number of values it pushed.
/// An exception is passed to SLua.LuaObject.error instead.
/// </summary>
public class Lua_TimerManager : SLua.LuaObject {
	public Lua_TimerManager() {}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(System.IntPtr l) {
		try {
			TimerManager o;
			o=new TimerManager();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Init(System.IntPtr l) {
		try {
			// checkSelf resolves the instance from slot 1; if it is another type the cast throws,
			// and the catch turns that into a Lua error.
			TimerManager self=(TimerManager)SLua.LuaObject.checkSelf(l);
			self.Init();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Destroy(System.IntPtr l) {
		try {
			TimerManager self=(TimerManager)SLua.LuaObject.checkSelf(l);
			self.Destroy();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int DelayCallFunc(System.IntPtr l) {
		try {
			TimerManager self=(TimerManager)SLua.LuaObject.checkSelf(l);
			TimerManager.TimerTickDelegate a1;
			// Slot 2 must convert to a TimerTickDelegate and slot 3 to a float; a call like
			// mgr:DelayCallFunc(f, 1.5) fills both.
			SLua.LuaDelegation.checkDelegate(l,2,out a1);
			System.Single a2;
			SLua.LuaObject.checkType(l,3,out a2);
			// The Int32 result is pushed after the success flag, which is why this wrapper returns
			// 2.
			System.Int32 ret=self.DelayCallFunc(a1,a2);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int RepeatCallFunc(System.IntPtr l) {
		try {
			TimerManager self=(TimerManager)SLua.LuaObject.checkSelf(l);
			TimerManager.TimerTickDelegate a1;
			// The five arguments come from slots 2 to 6 in order: tick delegate, two floats, then
			// the begin and end delegates.
			SLua.LuaDelegation.checkDelegate(l,2,out a1);
			System.Single a2;
			SLua.LuaObject.checkType(l,3,out a2);
			System.Single a3;
			SLua.LuaObject.checkType(l,4,out a3);
			TimerManager.OnBeginTimerDelegate a4;
			SLua.LuaDelegation.checkDelegate(l,5,out a4);
			TimerManager.OnEndTimerDelegate a5;
			SLua.LuaDelegation.checkDelegate(l,6,out a5);
			System.Int32 ret=self.RepeatCallFunc(a1,a2,a3,a4,a5);
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int DestroyTimer(System.IntPtr l) {
		try {
			TimerManager self=(TimerManager)SLua.LuaObject.checkSelf(l);
			System.Int32 a1;
			// The int is read from slot 2 and passed unchanged to DestroyTimer.
			SLua.LuaObject.checkType(l,2,out a1);
			self.DestroyTimer(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Tick(System.IntPtr l) {
		try {
			TimerManager self=(TimerManager)SLua.LuaObject.checkSelf(l);
			System.Single a1;
			// Tick receives the float from slot 2 and returns nothing to Lua beyond the success
			// flag.
			SLua.LuaObject.checkType(l,2,out a1);
			self.Tick(a1);
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Instance_s(System.IntPtr l) {
		try {
			TimerManager o;
			o=TimerManager.Instance();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,o);
			return 2;
		}
		catch(System.Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	static public void reg(System.IntPtr l) {
		SLua.LuaObject.getTypeTable(l,"TimerManager");
		SLua.LuaObject.addMember(l,Init);
		SLua.LuaObject.addMember(l,Destroy);
		SLua.LuaObject.addMember(l,DelayCallFunc);
		SLua.LuaObject.addMember(l,RepeatCallFunc);
		SLua.LuaObject.addMember(l,DestroyTimer);
		SLua.LuaObject.addMember(l,Tick);
		SLua.LuaObject.addMember(l,Instance_s);
		// Runs after all addMember calls so the table opened by getTypeTable is complete; it
		// attaches constructor so Lua can create instances.
		SLua.LuaObject.createTypeMetatable(l,constructor, typeof(TimerManager));
	}
}
