/*
 * Exposes SkillContext to Lua with a constructor, a Format method, and properties for its
 * FighterAttr and its critical and hit flags. Attr ties this binding to FighterAttr, whose Get,
 * Set and Modify a script can call on the object it reads back. Every callback pushes true first,
 * then any result, and hands exceptions to error.
 */
using System;
using LuaInterface;
using SLua;
using Object = UnityEngine.Object;
public class Lua_BattleV3_SkillContext : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int constructor(IntPtr l) {
		try {
			BattleV3.SkillContext o;
			o=new BattleV3.SkillContext();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int Format(IntPtr l) {
		try {
			BattleV3.SkillContext self=(BattleV3.SkillContext)checkSelf(l);
			// Format takes no arguments beyond the object at index 1, and its return value is
			// pushed as the second value.
			var ret=self.Format();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_Attr(IntPtr l) {
		try {
			BattleV3.SkillContext self=(BattleV3.SkillContext)checkSelf(l);
			pushValue(l,true);
			// Returns the FighterAttr held in Attr, and this pushed object is how Lua reaches that
			// attribute set's Get and Set.
			pushValue(l,self.Attr);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_Attr(IntPtr l) {
		try {
			BattleV3.SkillContext self=(BattleV3.SkillContext)checkSelf(l);
			BattleV3.FighterAttr v;
			// Attr must be given a FighterAttr object from Lua, such as one built by the
			// FighterAttr constructor.
			checkType(l,2,out v);
			self.Attr=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_IsCritical(IntPtr l) {
		try {
			BattleV3.SkillContext self=(BattleV3.SkillContext)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsCritical);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_IsCritical(IntPtr l) {
		try {
			BattleV3.SkillContext self=(BattleV3.SkillContext)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsCritical=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int get_IsHit(IntPtr l) {
		try {
			BattleV3.SkillContext self=(BattleV3.SkillContext)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsHit);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int set_IsHit(IntPtr l) {
		try {
			BattleV3.SkillContext self=(BattleV3.SkillContext)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.IsHit=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"SkillContext");
		// Format is added without a getter and setter pair because it is a method, not a property.
		addMember(l,Format);
		addMember(l,"Attr",get_Attr,set_Attr,true);
		addMember(l,"IsCritical",get_IsCritical,set_IsCritical,true);
		addMember(l,"IsHit",get_IsHit,set_IsHit,true);
		createTypeMetatable(l,constructor, typeof(BattleV3.SkillContext));
	}
}
