// Stands in for SLua's LuaObject: the statics the generated Lua_* wrappers call to read arguments, push results and register types.
using System;
using System.Collections.Generic;
using System.Reflection;
using KeraLua;
using LuaInterface;

namespace SLua
{
    /// <summary>
    /// Registers C# types for Lua and converts values in both directions, leaning on a Lua-side
    /// bridge reached through LuaState.CallBridge. A binder must call getTypeTable, which leaves
    /// the bridge's "builder" table on the stack and clears membersAdded, then any addMember calls,
    /// which store wrapped functions in that table's subtables, then createTypeMetatable, which
    /// hands the table, the type key, the keys of parent and its ancestors and the constructor to
    /// "newtype". If no member was added in between, public members are gathered by reflection,
    /// with overloads chosen by fits. Every wrapped function pushes true and then its result, or,
    /// through error, false and a message, and returns the count. checkVar turns arguments into the
    /// requested type, throwing ArgumentException when it cannot, while pushVar pushes enums and
    /// integral values as Lua integers and other objects through LuaState.
    /// </summary>
    public class LuaObject
    {
        // ---- registration: getTypeTable, addMember..., createTypeMetatable ----

        // Whether the binder between getTypeTable and createTypeMetatable added any member.
        static bool membersAdded;

        // Opens the table that the following addMember calls fill; createTypeMetatable closes it.
        public static void getTypeTable(IntPtr l, string name)
        {
            membersAdded = false;
            Lua L = LuaState.lua(l);
            L.PushString(name);
            LuaState.get(l).CallBridge(L, "builder", 1, 1);
        }

        // Pushes the global table `name` (created if missing) for addMember(l, value, name); the caller pops it.
        public static void getEnumTable(IntPtr l, string name)
        {
            Lua L = LuaState.lua(l);
            L.PushString(name);
            LuaState.get(l).CallBridge(L, "path", 1, 1);
        }

        // A method: its Lua name is the C# name, and a trailing "_s" (dropped) makes it static.
        public static void addMember(IntPtr l, LuaCSFunction func)
        {
            string name = func.Method.Name;
            bool isStatic = name.EndsWith("_s", StringComparison.Ordinal);
            if (isStatic) name = name.Substring(0, name.Length - 2);
            addToBuilder(l, isStatic ? "smethods" : "methods", name, func);
        }

        // A property: instance getters get self at 1, setters get the value at 2 (after self, or the class table).
        public static void addMember(IntPtr l, string name, LuaCSFunction get, LuaCSFunction set, bool instance)
        {
            if (get != null) addToBuilder(l, instance ? "getters" : "sgetters", name, get);
            if (set != null) addToBuilder(l, instance ? "setters" : "ssetters", name, set);
        }

        // An enum value, into the table opened by getEnumTable.
        public static void addMember(IntPtr l, int value, string name)
        {
            Lua L = LuaState.lua(l);
            L.PushString(name);
            L.PushInteger(value);
            L.RawSet(-3);
        }

        static void addToBuilder(IntPtr l, string field, string name, LuaCSFunction func)
        {
            membersAdded = true;
            Lua L = LuaState.lua(l);
            L.GetField(-1, field);
            LuaState.get(l).PushWrapped(L, func);
            L.SetField(-2, name);
            L.Pop(1);
        }

        public static void createTypeMetatable(IntPtr l, LuaCSFunction con, Type self)
        {
            createTypeMetatable(l, con, self, null);
        }

        // Closes the table of getTypeTable: instances of self get its members and, up the chain from parent, those of
        // every registered ancestor; the global named in getTypeTable holds the statics and, with con, constructs.
        public static void createTypeMetatable(IntPtr l, LuaCSFunction con, Type self, Type parent)
        {
            Lua L = LuaState.lua(l);
            LuaState state = LuaState.get(l);
            if (!membersAdded)
            {
                // A binder that registers no members gets them by reflection, as a generated one would list them.
                addReflected(l, self);
                if (con == null) con = reflectedConstructor(self);
            }
            L.PushCopy(-1);
            L.PushString(LuaState.TypeKey(self));
            L.NewTable();
            int i = 1;
            for (Type t = parent; t != null && t != typeof(object); t = t.BaseType)
            {
                L.PushString(LuaState.TypeKey(t));
                L.RawSetInteger(-2, i++);
            }
            if (con != null) state.PushWrapped(L, con);
            else L.PushNil();
            state.CallBridge(L, "newtype", 4, 0);
            state.Register(self);
            L.Pop(1);
        }

        // ---- members by reflection ----

        // The members of a type that no binder exports, in a metatable of its own (not a global).
        internal static void reflectType(IntPtr l, Type t)
        {
            bool added = membersAdded;
            Lua L = LuaState.lua(l);
            LuaState state = LuaState.get(l);
            L.PushString(t.Name);
            state.CallBridge(L, "builder", 1, 1);
            addReflected(l, t);
            L.PushString(LuaState.TypeKey(t));
            L.NewTable();
            L.PushNil();
            L.PushBoolean(true);
            state.CallBridge(L, "newtype", 5, 0);
            state.Register(t);
            membersAdded = added;
        }

        // Into the open builder: the public fields, properties and methods of t and of its base types up to the first
        // registered one; an indexer as getItem/setItem, overloads picked by their arguments.
        static void addReflected(IntPtr l, Type t)
        {
            LuaState state = LuaState.get(l);
            HashSet<string> seen = new HashSet<string>();
            Dictionary<string, List<MethodBase>> methods = new Dictionary<string, List<MethodBase>>();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            for (Type c = t; c != null && c != typeof(object) && (c == t || !state.IsRegistered(c)); c = c.BaseType)
            {
                foreach (FieldInfo f in c.GetFields(flags))
                {
                    if (!seen.Add(f.Name)) continue;
                    FieldInfo fi = f;
                    addMember(l, f.Name, getter(o => fi.GetValue(o), !f.IsStatic),
                        f.IsInitOnly || f.IsLiteral ? null : setter((o, v) => fi.SetValue(o, v), f.FieldType, !f.IsStatic), !f.IsStatic);
                }
                foreach (PropertyInfo p in c.GetProperties(flags))
                {
                    MethodInfo get = p.GetGetMethod(), set = p.GetSetMethod();
                    if (p.GetIndexParameters().Length > 0)
                    {
                        if (get != null) group(methods, "getItem", get);
                        if (set != null) group(methods, "setItem", set);
                        continue;
                    }
                    bool instance = !(get ?? set).IsStatic;
                    if (!seen.Add(p.Name)) continue;
                    PropertyInfo pi = p;
                    addMember(l, p.Name, get == null ? null : getter(o => pi.GetValue(o, null), instance),
                        set == null ? null : setter((o, v) => pi.SetValue(o, v, null), p.PropertyType, instance), instance);
                }
                foreach (MethodInfo m in c.GetMethods(flags))
                {
                    if (m.IsSpecialName || m.ContainsGenericParameters) continue;
                    if (Array.Exists(m.GetParameters(), a => a.ParameterType.IsByRef)) continue;
                    group(methods, m.Name, m);
                }
            }
            foreach (KeyValuePair<string, List<MethodBase>> m in methods)
            {
                bool isStatic = m.Value[0].IsStatic;
                addToBuilder(l, isStatic ? "smethods" : "methods", m.Key, invoker(m.Value.ToArray(), !isStatic, isStatic ? 1 : 2));
            }
        }

        static void group(Dictionary<string, List<MethodBase>> methods, string name, MethodBase m)
        {
            List<MethodBase> list;
            if (!methods.TryGetValue(name, out list)) methods[name] = list = new List<MethodBase>();
            list.Add(m);
        }

        // The public constructors of a type that can be made, called with the class table first.
        static LuaCSFunction reflectedConstructor(Type t)
        {
            if (t.IsAbstract || t.IsInterface) return null;
            ConstructorInfo[] ctors = t.GetConstructors();
            return ctors.Length == 0 ? null : invoker(ctors, false, 2);
        }

        static LuaCSFunction getter(Func<object, object> get, bool instance)
        {
            return l =>
            {
                try
                {
                    object v = get(instance ? checkSelf(l) : null);
                    pushValue(l, true);
                    pushValue(l, v);
                    return 2;
                }
                catch (Exception e)
                {
                    return error(l, e);
                }
            };
        }

        static LuaCSFunction setter(Action<object, object> set, Type type, bool instance)
        {
            return l =>
            {
                try
                {
                    set(instance ? checkSelf(l) : null, checkVar(LuaState.lua(l), LuaState.get(l), 2, type));
                    pushValue(l, true);
                    return 1;
                }
                catch (Exception e)
                {
                    return error(l, e);
                }
            };
        }

        // Calls the first overload whose parameters the arguments from `from` on fit (missing ones optional).
        static LuaCSFunction invoker(MethodBase[] overloads, bool instance, int from)
        {
            return l =>
            {
                try
                {
                    Lua L = LuaState.lua(l);
                    LuaState state = LuaState.get(l);
                    object self = instance ? checkSelf(l) : null;
                    int n = Math.Max(0, L.GetTop() - from + 1);
                    foreach (MethodBase m in overloads)
                    {
                        ParameterInfo[] ps = m.GetParameters();
                        bool ok = n <= ps.Length;
                        for (int i = 0; ok && i < ps.Length; i++)
                            ok = i < n ? fits(L, state, from + i, ps[i].ParameterType) : ps[i].IsOptional;
                        if (!ok) continue;
                        object[] args = new object[ps.Length];
                        for (int i = 0; i < ps.Length; i++)
                            args[i] = i < n ? checkVar(L, state, from + i, ps[i].ParameterType) : ps[i].DefaultValue;
                        ConstructorInfo ctor = m as ConstructorInfo;
                        object ret = ctor != null ? ctor.Invoke(args) : m.Invoke(self, args);
                        pushValue(l, true);
                        if (ctor == null && ((MethodInfo)m).ReturnType == typeof(void)) return 1;
                        pushValue(l, ret);
                        return 2;
                    }
                    return error(l, "No matched override function " + overloads[0].Name + " to call");
                }
                catch (Exception e)
                {
                    return error(l, e);
                }
            };
        }

        // ---- results ----

        public static void pushValue(IntPtr l, object o)
        {
            pushVar(LuaState.lua(l), LuaState.get(l), o);
        }

        public static void pushEnum(IntPtr l, int e)
        {
            LuaState.lua(l).PushInteger(e);
        }

        // Pushes the error handler that delegate calls run under and returns its stack index.
        public static int pushTry(IntPtr l)
        {
            Lua L = LuaState.lua(l);
            LuaState.get(l).PushBridgeField(L, "errorhandler");
            return L.GetTop();
        }

        public static int error(IntPtr l, Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            return error(l, e.Message);
        }

        public static int error(IntPtr l, string message)
        {
            Lua L = LuaState.lua(l);
            L.PushBoolean(false);
            L.PushString(message);
            return 2;
        }

        internal static void pushVar(Lua L, LuaState state, object o)
        {
            if (o == null) { L.PushNil(); return; }
            if (o is Enum) { L.PushInteger(Convert.ToInt64(o)); return; }
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.Boolean: L.PushBoolean((bool)o); return;
                case TypeCode.String: L.PushString((string)o); return;
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                    L.PushInteger(Convert.ToInt64(o)); return;
                case TypeCode.UInt64:
                    ulong u = (ulong)o;
                    if (u <= long.MaxValue) L.PushInteger((long)u);
                    else L.PushNumber(u);
                    return;
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    L.PushNumber(Convert.ToDouble(o)); return;
            }
            LuaVar v = o as LuaVar;
            if (v != null) { v.push(L); return; }
            state.PushObject(L, o);
        }

        // ---- arguments ----

        public static object checkSelf(IntPtr l)
        {
            object o = LuaState.get(l).ReadObject(LuaState.lua(l), 1);
            if (o == null) throw new Exception("expect self, but got " + LuaState.lua(l).TypeName(1));
            return o;
        }

        public static object checkObj(IntPtr l, int p)
        {
            return LuaState.get(l).ReadObject(LuaState.lua(l), p);
        }

        public static bool checkType<T>(IntPtr l, int p, out T v)
        {
            v = (T)checkVar(LuaState.lua(l), LuaState.get(l), p, typeof(T));
            return true;
        }

        public static bool checkEnum<T>(IntPtr l, int p, out T v)
        {
            return checkType(l, p, out v);
        }

        public static bool checkArray<T>(IntPtr l, int p, out T[] v)
        {
            v = (T[])checkVar(LuaState.lua(l), LuaState.get(l), p, typeof(T[]));
            return true;
        }

        // Every argument from p on, converted as checkVar does for object (numbers as double).
        public static bool checkParams(IntPtr l, int p, out object[] v)
        {
            return checkParams<object>(l, p, out v);
        }

        public static bool checkParams<T>(IntPtr l, int p, out T[] v)
        {
            Lua L = LuaState.lua(l);
            LuaState state = LuaState.get(l);
            int top = L.GetTop();
            v = new T[Math.Max(0, top - p + 1)];
            for (int i = p; i <= top; i++) v[i - p] = (T)checkVar(L, state, i, typeof(T));
            return true;
        }

        // True when the arguments from `from` to `total` are exactly as many as types and each fits its type.
        public static bool matchType(IntPtr l, int total, int from, params Type[] types)
        {
            if (total - from + 1 != types.Length) return false;
            Lua L = LuaState.lua(l);
            LuaState state = LuaState.get(l);
            for (int i = 0; i < types.Length; i++)
            {
                if (!fits(L, state, from + i, types[i])) return false;
            }
            return true;
        }

        // 0: a function (or nil/userdata) to assign; {"+=", f}: 1, {"-=", f}: 2. A function found is left on top.
        public static int extractFunction(IntPtr l, int p)
        {
            Lua L = LuaState.lua(l);
            p = L.AbsIndex(p);
            switch (L.Type(p))
            {
                case LuaType.None:
                case LuaType.Nil:
                case LuaType.UserData:
                    return 0;
                case LuaType.Function:
                    L.PushCopy(p);
                    return 0;
                case LuaType.Table:
                    L.RawGetInteger(p, 1);
                    string op = L.ToString(-1, false);
                    L.Pop(1);
                    L.RawGetInteger(p, 2);
                    if (L.Type(-1) != LuaType.Function) throw new Exception("expect a function at [2] of argument " + p);
                    return op == "+=" ? 1 : op == "-=" ? 2 : 0;
                default:
                    throw new Exception("expect a function, got " + L.TypeName(p));
            }
        }

        static bool isNumeric(Type t)
        {
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return !t.IsEnum;
            }
            return false;
        }

        static bool fits(Lua L, LuaState state, int p, Type t)
        {
            if (t == typeof(object)) return true;
            Type u = Nullable.GetUnderlyingType(t) ?? t;
            switch (L.Type(p))
            {
                case LuaType.None:
                case LuaType.Nil: return !t.IsValueType || u != t;
                case LuaType.Boolean: return u == typeof(bool);
                case LuaType.Number: return isNumeric(u) || u.IsEnum;
                case LuaType.String: return u == typeof(string);
                case LuaType.Table: return u == typeof(LuaTable) || u.IsArray || (u.IsValueType && !u.IsPrimitive && !u.IsEnum);
                case LuaType.Function: return u == typeof(LuaFunction) || u == typeof(LuaDelegate) || typeof(Delegate).IsAssignableFrom(u);
                case LuaType.UserData:
                    object o = state.ReadObject(L, p);
                    return o != null && u.IsInstanceOfType(o);
            }
            return false;
        }

        // The natural C# form of a Lua value: nil null, numbers double, tables LuaTable, functions LuaFunction.
        internal static object checkVar(Lua L, LuaState state, int p)
        {
            switch (L.Type(p))
            {
                case LuaType.Boolean: return L.ToBoolean(p);
                case LuaType.Number: return L.ToNumber(p);
                case LuaType.String: return L.ToString(p, false);
                case LuaType.Table: return new LuaTable(state, state.Ref(L, p));
                case LuaType.Function: return new LuaFunction(state, state.Ref(L, p));
                case LuaType.UserData: return state.ReadObject(L, p);
            }
            return null;
        }

        // The Lua value at p as a t, or an exception naming the argument.
        internal static object checkVar(Lua L, LuaState state, int p, Type t)
        {
            if (t == typeof(object)) return checkVar(L, state, p);
            LuaType lt = L.Type(p);
            Type u = Nullable.GetUnderlyingType(t) ?? t;
            if (lt == LuaType.Nil || lt == LuaType.None)
            {
                if (u == typeof(bool)) return false;
                if (!t.IsValueType || u != t) return null;
            }
            else if (u == typeof(bool))
            {
                if (lt == LuaType.Boolean) return L.ToBoolean(p);
            }
            else if (u == typeof(string))
            {
                if (lt == LuaType.String || lt == LuaType.Number) return L.ToString(p, false);
            }
            else if (u.IsEnum)
            {
                if (lt == LuaType.Number) return Enum.ToObject(u, L.IsInteger(p) ? L.ToInteger(p) : (long)L.ToNumber(p));
            }
            else if (isNumeric(u))
            {
                if (lt == LuaType.Number) return number(L, p, u);
            }
            else if (u == typeof(LuaDelegate))
            {
                if (lt == LuaType.Function) return state.GetDelegate(L, p);
            }
            else if (u == typeof(LuaFunction))
            {
                if (lt == LuaType.Function) return new LuaFunction(state, state.Ref(L, p));
            }
            else if (u == typeof(LuaTable))
            {
                if (lt == LuaType.Table) return new LuaTable(state, state.Ref(L, p));
            }
            else if (typeof(Delegate).IsAssignableFrom(u))
            {
                if (lt == LuaType.Function) return toDelegate(L, p, u);
            }
            else if (u.IsValueType && !u.IsPrimitive && !u.IsEnum && lt == LuaType.Table)
            {
                // A struct (Vector2, Color...) from a table of its field values, as SLua takes Lua value types.
                p = L.AbsIndex(p);
                object v = Activator.CreateInstance(u);
                foreach (FieldInfo f in u.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    L.GetField(p, f.Name);
                    try { if (!L.IsNil(-1)) f.SetValue(v, checkVar(L, state, -1, f.FieldType)); }
                    finally { L.Pop(1); }
                }
                return v;
            }
            else if (u.IsArray && lt == LuaType.Table)
            {
                p = L.AbsIndex(p);
                Type e = u.GetElementType();
                int n = (int)L.RawLen(p);
                Array a = Array.CreateInstance(e, n);
                for (int i = 1; i <= n; i++)
                {
                    L.RawGetInteger(p, i);
                    try { a.SetValue(checkVar(L, state, -1, e), i - 1); }
                    finally { L.Pop(1); }
                }
                return a;
            }
            if (lt == LuaType.UserData)
            {
                object o = state.ReadObject(L, p);
                if (o != null && u.IsInstanceOfType(o)) return o;
            }
            throw new ArgumentException(string.Format("argument {0}: expected {1}, got {2}", p, t.Name, typeName(L, state, p)));
        }

        static MethodInfo[] checkDelegates;

        // A Lua function as delegate type t, through the checkDelegate overload of the project's LuaDelegation for t.
        static object toDelegate(Lua L, int p, Type t)
        {
            if (checkDelegates == null)
            {
                List<MethodInfo> found = new List<MethodInfo>();
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type d = a.GetType("SLua.LuaDelegation");
                    if (d != null) found.AddRange(d.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static));
                }
                checkDelegates = found.ToArray();
            }
            foreach (MethodInfo m in checkDelegates)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != "checkDelegate" || ps.Length != 3 || ps[2].ParameterType != t.MakeByRefType()) continue;
                int top = L.GetTop();
                object[] args = { L.Handle, L.AbsIndex(p), null };
                try { m.Invoke(null, args); }
                finally { L.SetTop(top); }
                return args[2];
            }
            throw new ArgumentException("argument " + p + ": no delegate binding for " + t.Name);
        }

        static object number(Lua L, int p, Type t)
        {
            if (L.IsInteger(p))
            {
                long i = L.ToInteger(p);
                switch (Type.GetTypeCode(t))
                {
                    case TypeCode.UInt64: return (ulong)i;
                    case TypeCode.Single: return (float)i;
                    case TypeCode.Double: return (double)i;
                    case TypeCode.Decimal: return (decimal)i;
                }
                return Convert.ChangeType(i, t);
            }
            double d = L.ToNumber(p);
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.SByte: return (sbyte)d;
                case TypeCode.Byte: return (byte)d;
                case TypeCode.Int16: return (short)d;
                case TypeCode.UInt16: return (ushort)d;
                case TypeCode.Int32: return (int)d;
                case TypeCode.UInt32: return (uint)d;
                case TypeCode.Int64: return (long)d;
                case TypeCode.UInt64: return (ulong)d;
                case TypeCode.Single: return (float)d;
                case TypeCode.Decimal: return (decimal)d;
            }
            return d;
        }

        static string typeName(Lua L, LuaState state, int p)
        {
            if (L.Type(p) == LuaType.UserData)
            {
                object o = state.ReadObject(L, p);
                if (o != null) return o.GetType().Name;
            }
            return L.TypeName(p);
        }
    }
}
