/*
 * Binds AllianceGift to Lua through SLua. Each static callback gets the component through
 * checkSelf, then does one field read, one field write or one SetData call, and pushes a leading
 * true flag before any result. An exception anywhere in a callback is passed to error(l, e) and
 * reported to Lua. reg must run on a Lua state to build the AllianceGift type table, attach
 * SetData and four properties, and name MonoBehaviour as the parent type.
 */
using System;
using LuaInterface;
using SLua;
using GDSKit;

public class Lua_AllianceGift : LuaObject
{
	/// <summary>
	/// Dispatches on the type of the second Lua argument, trying an alliance_gift row first and
	/// then a string; either way, Lua gets a single true, whatever SetData returns.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int SetData(IntPtr l)
	{
		try
		{
			int argc = LuaDLL.lua_gettop(l);
			if (matchType(l, argc, 2, typeof(alliance_gift)))
			{
				AllianceGift self = (AllianceGift)checkSelf(l);
				alliance_gift data;
				checkType<alliance_gift>(l, 2, out data);
				self.SetData(data);
				pushValue(l, true);
				return 1;
			}
			if (matchType(l, argc, 2, typeof(string)))
			{
				AllianceGift self = (AllianceGift)checkSelf(l);
				string text;
				checkType(l, 2, out text);
				self.SetData(text);
				pushValue(l, true);
				return 1;
			}
			// When neither type matches, this returns two values, false and a message, and leaves
			// the component untouched.
			pushValue(l, false);
			LuaDLL.lua_pushstring(l, "No matched override function to call");
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// Getters return two values, the true flag and then the field value; the setters below read
	/// the new value from slot 2 and return only the flag.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_texIcon(IntPtr l)
	{
		try
		{
			AllianceGift self = (AllianceGift)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.texIcon);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_texIcon(IntPtr l)
	{
		try
		{
			AllianceGift self = (AllianceGift)checkSelf(l);
			LoadTexture value;
			checkType<LoadTexture>(l, 2, out value);
			self.texIcon = value;
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_frame(IntPtr l)
	{
		try
		{
			AllianceGift self = (AllianceGift)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.frame);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_frame(IntPtr l)
	{
		try
		{
			AllianceGift self = (AllianceGift)checkSelf(l);
			UISprite value;
			checkType<UISprite>(l, 2, out value);
			self.frame = value;
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_effect_template(IntPtr l)
	{
		try
		{
			AllianceGift self = (AllianceGift)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.effect_template);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_effect_template(IntPtr l)
	{
		try
		{
			AllianceGift self = (AllianceGift)checkSelf(l);
			UnityEngine.GameObject value;
			checkType<UnityEngine.GameObject>(l, 2, out value);
			self.effect_template = value;
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int get_ShowItemInfo(IntPtr l)
	{
		try
		{
			AllianceGift self = (AllianceGift)checkSelf(l);
			pushValue(l, true);
			pushValue(l, self.ShowItemInfo);
			return 2;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	public static int set_ShowItemInfo(IntPtr l)
	{
		try
		{
			AllianceGift self = (AllianceGift)checkSelf(l);
			bool value;
			checkType(l, 2, out value);
			self.ShowItemInfo = value;
			pushValue(l, true);
			return 1;
		}
		catch (Exception e)
		{
			return error(l, e);
		}
	}

	/// <summary>
	/// The quoted strings are the property names Lua code uses, each paired with its getter and
	/// setter; SetData is added by its method name.
	/// </summary>
	public static void reg(IntPtr l)
	{
		getTypeTable(l, "AllianceGift");
		addMember(l, SetData);
		addMember(l, "texIcon", get_texIcon, set_texIcon, true);
		addMember(l, "frame", get_frame, set_frame, true);
		addMember(l, "effect_template", get_effect_template, set_effect_template, true);
		addMember(l, "ShowItemInfo", get_ShowItemInfo, set_ShowItemInfo, true);
		// Must come after the addMember calls, because they fill the table that getTypeTable
		// opened, and this call finishes it as AllianceGift's metatable.
		createTypeMetatable(l, null, typeof(AllianceGift), typeof(UnityEngine.MonoBehaviour));
	}
}
