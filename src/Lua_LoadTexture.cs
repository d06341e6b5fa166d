/*
 * Exposes LoadTexture to Lua, with UITexture as its base type. It gives Lua a constructor, an
 * OnFill method, and defaultTexture, circled and spriteName properties that can be both read and
 * written. Each instance wrapper takes the instance through checkSelf and reads arguments from
 * stack index 2 onward. It pushes true before any result and hands exceptions to error.
 */
using System;
using SLua;
using LuaInterface;

public class Lua_LoadTexture : LuaObject {
	static public void reg(IntPtr l) {
		getTypeTable(l,"LoadTexture");
		addMember(l,OnFill);
		addMember(l,"defaultTexture",get_defaultTexture,set_defaultTexture,true);
		addMember(l,"circled",get_circled,set_circled,true);
		addMember(l,"spriteName",get_spriteName,set_spriteName,true);
		createTypeMetatable(l,constructor, typeof(LoadTexture),typeof(UITexture));
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			LoadTexture o;
			o=new LoadTexture();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnFill(IntPtr l) {
		try {
			LoadTexture self=(LoadTexture)checkSelf(l);
			BetterList<UnityEngine.Vector3> a1;
			// Stack slots 2, 3 and 4 are read as lists of Vector3, Vector2 and Color32, in the
			// same order as OnFill's parameters.
			checkType<BetterList<UnityEngine.Vector3>>(l,2,out a1);
			BetterList<UnityEngine.Vector2> a2;
			checkType<BetterList<UnityEngine.Vector2>>(l,3,out a2);
			BetterList<UnityEngine.Color32> a3;
			checkType<BetterList<UnityEngine.Color32>>(l,4,out a3);
			self.OnFill(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_defaultTexture(IntPtr l) {
		try {
			LoadTexture self=(LoadTexture)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.defaultTexture);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_defaultTexture(IntPtr l) {
		try {
			LoadTexture self=(LoadTexture)checkSelf(l);
			UnityEngine.Texture v;
			// Argument 2 is read as a Texture and stored; get_defaultTexture returns whatever was
			// last stored.
			checkType<UnityEngine.Texture>(l,2,out v);
			self.defaultTexture=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_circled(IntPtr l) {
		try {
			LoadTexture self=(LoadTexture)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.circled);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_circled(IntPtr l) {
		try {
			LoadTexture self=(LoadTexture)checkSelf(l);
			System.Boolean v;
			// Argument 2 must be a Boolean for circled.
			checkType(l,2,out v);
			self.circled=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_spriteName(IntPtr l) {
		try {
			LoadTexture self=(LoadTexture)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteName);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_spriteName(IntPtr l) {
		try {
			LoadTexture self=(LoadTexture)checkSelf(l);
			System.String v;
			// Argument 2 is read as a String and assigned to spriteName.
			checkType(l,2,out v);
			self.spriteName=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
}
