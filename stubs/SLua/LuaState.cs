// Stands in for SLua's LuaState: one Lua 5.4 VM (KeraLua) plus the bridge that carries C# objects into Lua and back.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;
using LuaInterface;
using CFunction = KeraLua.LuaFunction;

namespace SLua
{
    public class LuaState : IDisposable
    {
        public delegate byte[] LoaderDelegate(string fn);

        // Finds the bytes of a module for `require`; null means "not found".
        public static LoaderDelegate loaderDelegate;

        // Lua side of the bridge: the (true, results...) / (false, message) convention of every wrapper is unwrapped
        // here, type metatables look members up along the parent chain, and C# objects are cached by id.
        const string Bootstrap = @"
local gc, tostr, loader = ...
local G = _ENV
local S = {}
local types, fnrefs = {}, {}
local cache = setmetatable({}, {__mode = 'v'})
S.types, S.fnrefs, S.cache = types, fnrefs, cache

local function unwrap(ok, ...)
  if ok then return ... end
  error((...), 2)
end

function S.wrap(f)
  return function(...) return unwrap(f(...)) end
end

function S.errorhandler(e)
  return debug.traceback(tostring(e), 2)
end

function S.path(name)
  local t = G
  for part in string.gmatch(name, '[^%.]+') do
    local n = rawget(t, part)
    if n == nil then n = {}; rawset(t, part, n) end
    t = n
  end
  return t
end

function S.builder(name)
  return {name = name, methods = {}, getters = {}, setters = {}, smethods = {}, sgetters = {}, ssetters = {}}
end

local function lookup(mt, field, k)
  local v = mt[field][k]
  if v ~= nil then return v end
  local anc = mt.ancestors
  for i = 1, #anc do
    local p = types[anc[i]]
    if p then
      v = p[field][k]
      if v ~= nil then return v end
    end
  end
  return nil
end

local function metatable(name, ancestors, b)
  local mt = {__name = name, __cs = true, ancestors = ancestors, __gc = gc, __tostring = tostr,
              methods = b.methods, getters = b.getters, setters = b.setters,
              smethods = b.smethods, sgetters = b.sgetters, ssetters = b.ssetters}
  mt.__index = function(o, k)
    local m = lookup(mt, 'methods', k)
    if m ~= nil then return m end
    local g = lookup(mt, 'getters', k)
    if g ~= nil then return g(o) end
    return nil
  end
  mt.__newindex = function(o, k, v)
    local s = lookup(mt, 'setters', k)
    if s == nil then error('cannot set ' .. tostring(k) .. ' on ' .. name, 2) end
    s(o, v)
  end
  return mt
end

types[''] = metatable('object', {}, S.builder('object'))

function S.newtype(b, key, ancestors, ctor, hidden)
  local mt = metatable(b.name, ancestors, b)
  types[key] = mt
  if hidden then return end
  local t = S.path(b.name)
  for k, f in pairs(b.smethods) do rawset(t, k, f) end
  setmetatable(t, {
    __index = function(_, k)
      local g = lookup(mt, 'sgetters', k)
      if g ~= nil then return g(t) end
      return lookup(mt, 'smethods', k)
    end,
    __newindex = function(_, k, v)
      local s = lookup(mt, 'ssetters', k)
      if s == nil then rawset(t, k, v) else s(t, v) end
    end,
    __call = ctor,
  })
end

table.insert(package.searchers, 2, function(name)
  local chunk = loader(name)
  if chunk == nil then return '\n\tno C# loader entry for ' .. name end
  local f, err = load(chunk, '@' .. name)
  if not f then error(err, 0) end
  return f, name
end)

return S
";

        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        // Native code keeps only a pointer to each C function it is given: every delegate handed to Lua stays here for good.
        static readonly Dictionary<Delegate, CFunction> natives = new Dictionary<Delegate, CFunction>();
        static readonly CFunction gcFunction = CollectObject;
        static readonly CFunction toStringFunction = ObjectToString;
        static readonly CFunction loaderFunction = LoadModule;

        internal readonly Lua vm;
        readonly int bridge;
        readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        readonly Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        int lastId;
        readonly Dictionary<Type, string> registered = new Dictionary<Type, string>();
        readonly Dictionary<int, LuaDelegate> delegates = new Dictionary<int, LuaDelegate>();
        internal readonly ConcurrentQueue<int> released = new ConcurrentQueue<int>();
        bool disposed;

        public IntPtr L { get { return vm.Handle; } }

        public LuaState()
        {
            vm = new Lua(true);
            vm.Encoding = Encoding.UTF8;
            lock (states) states[vm.Handle] = this;
            if (vm.LoadString(Bootstrap, "slua") != LuaStatus.OK)
                throw new Exception(vm.ToString(-1, false));
            vm.PushCFunction(gcFunction);
            vm.PushCFunction(toStringFunction);
            vm.PushCFunction(loaderFunction);
            if (vm.PCall(3, 1, 0) != LuaStatus.OK)
                throw new Exception(vm.ToString(-1, false));
            bridge = vm.Ref(LuaRegistry.Index);
        }

        public static LuaState get(IntPtr l)
        {
            LuaState s = find(l);
            if (s == null) throw new ArgumentException("no LuaState owns this lua_State");
            return s;
        }

        static LuaState find(IntPtr l)
        {
            LuaState s;
            lock (states)
            {
                if (states.TryGetValue(l, out s)) return s;
            }
            Lua main = Lua.FromIntPtr(l)?.MainThread;
            if (main == null) return null;
            lock (states)
            {
                states.TryGetValue(main.Handle, out s);
            }
            return s;
        }

        // The KeraLua view of a lua_State pointer (the main state or one of its threads).
        internal static Lua lua(IntPtr l)
        {
            LuaState s = find(l);
            if (s != null && s.vm.Handle == l) return s.vm;
            Lua t = Lua.FromIntPtr(l);
            t.Encoding = Encoding.UTF8;
            return t;
        }

        public LuaTable getTable(string name)
        {
            return getGlobal(name, LuaType.Table) as LuaTable;
        }

        public LuaFunction getFunction(string name)
        {
            return getGlobal(name, LuaType.Function) as LuaFunction;
        }

        // Runs a chunk; a syntax error throws, a run-time error is logged and gives null. One result comes back as
        // itself, several as object[].
        public object doString(string chunk, string chunkName = "chunk")
        {
            ReleaseDead();
            int top = vm.GetTop();
            if (vm.LoadString(chunk, chunkName) != LuaStatus.OK)
            {
                string message = vm.ToString(-1, false);
                vm.SetTop(top);
                throw new Exception(message);
            }
            return CallPushed(null);
        }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            IntPtr handle = vm.Handle;
            vm.Close();
            lock (states) states.Remove(handle);
            objects.Clear();
            ids.Clear();
            delegates.Clear();
        }

        object getGlobal(string name, LuaType want)
        {
            ReleaseDead();
            int top = vm.GetTop();
            try
            {
                vm.PushGlobalTable();
                foreach (string part in name.Split('.'))
                {
                    if (vm.Type(-1) != LuaType.Table) return null;
                    vm.GetField(-1, part);
                    vm.Remove(-2);
                }
                if (vm.Type(-1) != want) return null;
                return LuaObject.checkVar(vm, this, -1);
            }
            finally
            {
                vm.SetTop(top);
            }
        }

        // Calls the function on top of the main stack with args; pops it and everything it returned.
        internal object CallPushed(object[] args)
        {
            int top = vm.GetTop() - 1;
            PushBridgeField(vm, "errorhandler");
            vm.Insert(top + 1);
            int n = args == null ? 0 : args.Length;
            for (int i = 0; i < n; i++) LuaObject.pushVar(vm, this, args[i]);
            if (vm.PCall(n, -1, top + 1) != LuaStatus.OK)
            {
                LogError(vm.ToString(-1, false));
                vm.SetTop(top);
                return null;
            }
            int results = vm.GetTop() - top - 1;
            object ret = null;
            if (results == 1)
            {
                ret = LuaObject.checkVar(vm, this, top + 2);
            }
            else if (results > 1)
            {
                object[] all = new object[results];
                for (int i = 0; i < results; i++) all[i] = LuaObject.checkVar(vm, this, top + 2 + i);
                ret = all;
            }
            vm.SetTop(top);
            return ret;
        }

        internal static void LogError(string message)
        {
            UnityEngine.Debug.LogError(message);
        }

        internal void PushBridgeField(Lua l, string field)
        {
            l.RawGetInteger(LuaRegistry.Index, bridge);
            l.GetField(-1, field);
            l.Remove(-2);
        }

        // Calls bridge function `field` with the nargs values on top of the stack, leaving nresults.
        internal void CallBridge(Lua l, string field, int nargs, int nresults)
        {
            PushBridgeField(l, field);
            l.Insert(-nargs - 1);
            if (l.PCall(nargs, nresults, 0) != LuaStatus.OK)
            {
                string message = l.ToString(-1, false);
                l.Pop(1);
                throw new Exception(message);
            }
        }

        internal static CFunction Native(LuaCSFunction f)
        {
            lock (natives)
            {
                CFunction c;
                if (!natives.TryGetValue(f, out c))
                {
                    c = (CFunction)Delegate.CreateDelegate(typeof(CFunction), f.Target, f.Method);
                    natives[f] = c;
                }
                return c;
            }
        }

        // Pushes f as a Lua function that unwraps the (true, ...) / (false, message) convention.
        internal void PushWrapped(Lua l, LuaCSFunction f)
        {
            l.PushCFunction(Native(f));
            CallBridge(l, "wrap", 1, 1);
        }

        internal static string TypeKey(Type t)
        {
            return t.FullName ?? t.Name;
        }

        internal void Register(Type t)
        {
            registered[t] = TypeKey(t);
        }

        internal bool IsRegistered(Type t)
        {
            return registered.ContainsKey(t);
        }

        // Pushes the metatable of the nearest registered type in t's base chain; a type with none gets one of its own
        // whose members come by reflection (as SLua's LuaVarObject reaches a type no binder exports).
        void PushMetatable(Lua l, Type t)
        {
            string key = "";
            for (Type c = t; c != null; c = c.BaseType)
            {
                if (registered.TryGetValue(c, out key)) break;
                key = "";
            }
            if (key == "" && t != typeof(object))
            {
                LuaObject.reflectType(l.Handle, t);
                key = TypeKey(t);
            }
            PushBridgeField(l, "types");
            l.GetField(-1, key);
            l.Remove(-2);
        }

        internal void PushObject(Lua l, object o)
        {
            bool byReference = !o.GetType().IsValueType;
            int id;
            PushBridgeField(l, "cache");
            if (byReference && ids.TryGetValue(o, out id))
            {
                if (l.RawGetInteger(-1, id) == LuaType.UserData)
                {
                    l.Remove(-2);
                    return;
                }
                l.Pop(1);
            }
            id = ++lastId;
            objects[id] = o;
            if (byReference) ids[o] = id;
            IntPtr p = l.NewUserData(sizeof(int));
            Marshal.WriteInt32(p, id);
            PushMetatable(l, o.GetType());
            l.SetMetaTable(-2);
            l.PushCopy(-1);
            l.RawSetInteger(-3, id);
            l.Remove(-2);
        }

        static int ObjectId(Lua l, int index)
        {
            if (l.Type(index) != LuaType.UserData) return 0;
            if (l.GetMetaField(index, "__cs") == LuaType.Nil) return 0;
            l.Pop(1);
            return Marshal.ReadInt32(l.ToUserData(index));
        }

        internal object ReadObject(Lua l, int index)
        {
            object o;
            int id = ObjectId(l, index);
            return id != 0 && objects.TryGetValue(id, out o) ? o : null;
        }

        void Release(int id)
        {
            object o;
            if (!objects.TryGetValue(id, out o)) return;
            objects.Remove(id);
            int current;
            if (!o.GetType().IsValueType && ids.TryGetValue(o, out current) && current == id) ids.Remove(o);
        }

        static int CollectObject(IntPtr l)
        {
            try
            {
                LuaState s = find(l);
                if (s == null || s.disposed) return 0;
                int id = ObjectId(LuaState.lua(l), 1);
                if (id != 0) s.Release(id);
            }
            catch (Exception e)
            {
                LogError(e.ToString());
            }
            return 0;
        }

        static int ObjectToString(IntPtr l)
        {
            try
            {
                Lua lua = LuaState.lua(l);
                object o = get(l).ReadObject(lua, 1);
                lua.PushString(o == null ? "null" : o.ToString());
            }
            catch (Exception e)
            {
                LuaState.lua(l).PushString(e.Message);
            }
            return 1;
        }

        static int LoadModule(IntPtr l)
        {
            Lua lua = LuaState.lua(l);
            try
            {
                byte[] bytes = loaderDelegate == null ? null : loaderDelegate(lua.ToString(1, false));
                if (bytes == null) lua.PushNil();
                else lua.PushBuffer(bytes);
            }
            catch (Exception e)
            {
                LogError(e.ToString());
                lua.PushNil();
            }
            return 1;
        }

        internal int Ref(Lua l, int index)
        {
            l.PushCopy(index);
            return l.Ref(LuaRegistry.Index);
        }

        // One LuaDelegate per Lua function, so the C# delegate it caches (d) is built once.
        internal LuaDelegate GetDelegate(Lua l, int index)
        {
            index = l.AbsIndex(index);
            PushBridgeField(l, "fnrefs");
            l.PushCopy(index);
            int r;
            if (l.RawGet(-2) == LuaType.Number)
            {
                r = (int)l.ToInteger(-1);
                l.Pop(2);
            }
            else
            {
                l.Pop(1);
                r = Ref(l, index);
                l.PushCopy(index);
                l.PushInteger(r);
                l.RawSet(-3);
                l.Pop(1);
            }
            LuaDelegate d;
            if (!delegates.TryGetValue(r, out d))
            {
                d = new LuaDelegate(this, r);
                delegates[r] = d;
            }
            return d;
        }

        internal void ReleaseDead()
        {
            int r;
            while (released.TryDequeue(out r)) vm.Unref(LuaRegistry.Index, r);
        }
    }
}
