/*
 * Lets Lua scripts create BattleV3.BattleInputToLua objects and read or write their fields through
 * SLua. reg fills a Lua type table with one getter/setter pair per field and attaches a
 * constructor, so Lua uses the fields with plain property syntax. Each callback follows one stack
 * protocol: on success it pushes true first, then any result, and returns the number of values
 * pushed. Exceptions are caught and passed to error rather than escaping into the native Lua call.
 * reg has to run on a Lua state before any Lua code there can use this type.
 */
using System;
using LuaInterface;
using SLua;
using BattleV3;
/// <summary>
/// Holds only static callbacks and reg, so it keeps no per-object state; each call finds its target
/// object on the Lua stack.
/// </summary>
public class Lua_BattleV3_BattleInputToLua : LuaObject {
	/// <summary>
	/// Runs when Lua calls the type table as a function; the new object starts with whatever
	/// defaults BattleInputToLua's parameterless constructor gives it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			var ret=new BattleInputToLua();
			// The leading true is the success flag the Lua side checks first, so the object is the
			// second value and the return count is 2.
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			// Turns any exception into a Lua error result, so a failing constructor reports to the
			// script instead of unwinding through native frames.
			return error(l,e);
		}
	}
	/// <summary>
	/// Every get_ callback below repeats this shape and differs only in the field it pushes.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_UnitQty(IntPtr l) {
		try {
			// checkSelf reads stack slot 1, the object the property was accessed on, and throws if
			// it is not a BattleInputToLua, which sends control to the catch.
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.UnitQty);
			// Two values were pushed, the success flag and the field value, so 2 is returned.
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Every set_ callback below repeats this shape: the object sits in slot 1 and the new value in
	/// slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_UnitQty(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			System.Int32 v;
			// Slot 2 holds the assigned value; if it cannot be read as Int32, checkType throws and
			// the field keeps its old value.
			checkType(l,2,out v);
			self.UnitQty=v;
			pushValue(l,true);
			// A setter returns no value to Lua, so only the success flag is pushed and the count
			// is 1.
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Typ(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Typ);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Typ(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			// Typ, like UnitQty, UnitTypeIndex, Load and PosInMarchTeam, is read from Lua as
			// Int32.
			System.Int32 v;
			checkType(l,2,out v);
			self.Typ=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_UnitTypeIndex(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.UnitTypeIndex);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_UnitTypeIndex(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.UnitTypeIndex=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Load(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Load);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Load(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.Load=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_PosInMarchTeam(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.PosInMarchTeam);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_PosInMarchTeam(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.PosInMarchTeam=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_UnitLife(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.UnitLife);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_UnitLife(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			// From UnitLife onward each field (UnitLife, Attack, Defense, MoveSpeed, AttackSpeed,
			// Range, Hit, Dodge, Crit, Impale) is read as Single, so a Lua number with a
			// fractional part keeps that part here.
			System.Single v;
			checkType(l,2,out v);
			self.UnitLife=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Attack(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Attack);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Attack(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.Attack=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Defense(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Defense);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Defense(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.Defense=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MoveSpeed(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.MoveSpeed);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_MoveSpeed(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.MoveSpeed=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_AttackSpeed(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.AttackSpeed);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_AttackSpeed(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.AttackSpeed=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Range(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Range);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Range(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.Range=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Hit(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Hit);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Hit(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.Hit=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Dodge(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Dodge);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Dodge(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.Dodge=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Crit(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Crit);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Crit(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.Crit=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Impale(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Impale);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Impale(IntPtr l) {
		try {
			BattleInputToLua self=(BattleInputToLua)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.Impale=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Registers the type with a Lua state: opens the type table, adds the fields, then closes it
	/// with the metatable; addMember calls must come after getTypeTable and before
	/// createTypeMetatable.
	/// </summary>
	static public void reg(IntPtr l) {
		// The string given here is the name Lua scripts use for this type.
		getTypeTable(l,"BattleInputToLua");
		// The final true marks the member as an instance property, so the getter and setter
		// receive the object in slot 1 as checkSelf expects.
		addMember(l,"UnitQty",get_UnitQty,set_UnitQty,true);
		addMember(l,"Typ",get_Typ,set_Typ,true);
		addMember(l,"UnitTypeIndex",get_UnitTypeIndex,set_UnitTypeIndex,true);
		addMember(l,"Load",get_Load,set_Load,true);
		addMember(l,"PosInMarchTeam",get_PosInMarchTeam,set_PosInMarchTeam,true);
		// The string in each addMember is the name Lua uses, matched to its getter and setter
		// here; renaming a C# field does not change it.
		addMember(l,"UnitLife",get_UnitLife,set_UnitLife,true);
		addMember(l,"Attack",get_Attack,set_Attack,true);
		addMember(l,"Defense",get_Defense,set_Defense,true);
		addMember(l,"MoveSpeed",get_MoveSpeed,set_MoveSpeed,true);
		addMember(l,"AttackSpeed",get_AttackSpeed,set_AttackSpeed,true);
		addMember(l,"Range",get_Range,set_Range,true);
		addMember(l,"Hit",get_Hit,set_Hit,true);
		addMember(l,"Dodge",get_Dodge,set_Dodge,true);
		addMember(l,"Crit",get_Crit,set_Crit,true);
		addMember(l,"Impale",get_Impale,set_Impale,true);
		// Attaches constructor as the callable for the type table and ties the table to
		// BattleInputToLua so objects of that type pushed to Lua get these members; no parent type
		// is given.
		createTypeMetatable(l,constructor, typeof(BattleInputToLua));
	}
}
