/*
 * Binds FighterAttr to Lua with a constructor plus Get, Set, Modify and Format, each reading its
 * arguments off the Lua stack and calling the matching C# method. Every binding pushes true before
 * any result, so the count it returns includes that flag. Any exception is passed to error rather
 * than escaping into native code.
 */
using System;
using LuaInterface;
using SLua;
using Object = UnityEngine.Object;
public class Lua_BattleV3_FighterAttr : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int constructor(IntPtr l) {
		try {
			BattleV3.FighterAttr o;
			o=new BattleV3.FighterAttr();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Get(IntPtr l) {
		try {
			BattleV3.FighterAttr self=(BattleV3.FighterAttr)checkSelf(l);
			BattleV3.FighterAttrType a1;
			// Argument 2 must be a FighterAttrType value, while argument 1 is the FighterAttr
			// itself.
			checkEnum(l,2,out a1);
			var ret=self.Get(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Set(IntPtr l) {
		try {
			BattleV3.FighterAttr self=(BattleV3.FighterAttr)checkSelf(l);
			BattleV3.FighterAttrType a1;
			checkEnum(l,2,out a1);
			System.Single a2;
			// Set takes the attribute kind at index 2 and a float at index 3.
			checkType(l,3,out a2);
			self.Set(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Modify(IntPtr l) {
		try {
			BattleV3.FighterAttr self=(BattleV3.FighterAttr)checkSelf(l);
			BattleV3.FighterAttr a1;
			// Modify takes another FighterAttr at index 2, such as one made by the constructor
			// above.
			checkType(l,2,out a1);
			self.Modify(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Format(IntPtr l) {
		try {
			BattleV3.FighterAttr self=(BattleV3.FighterAttr)checkSelf(l);
			var ret=self.Format();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"FighterAttr");
		addMember(l,Get);
		addMember(l,Set);
		addMember(l,Modify);
		addMember(l,Format);
		createTypeMetatable(l,constructor, typeof(BattleV3.FighterAttr));
	}
}
