// Stands in for SLua's LuaTable: a Lua table that C# calls into and enumerates.
using System.Collections;
using System.Collections.Generic;
using KeraLua;

namespace SLua
{
    public class LuaTable : LuaVar, IEnumerable<LuaTable.TablePair>
    {
        public struct TablePair
        {
            public object key;
            public object value;
        }

        internal LuaTable(LuaState state, int valueRef) : base(state, valueRef)
        {
        }

        // Calls the table's field `func` (metatables included) with args, as LuaFunction.call does; nothing is passed
        // for self unless args holds it.
        public object invoke(string func, params object[] args)
        {
            state.ReleaseDead();
            Lua l = state.vm;
            push(l);
            l.GetField(-1, func);
            l.Remove(-2);
            return state.CallPushed(args);
        }

        public IEnumerator<TablePair> GetEnumerator()
        {
            Lua l = state.vm;
            List<TablePair> pairs = new List<TablePair>();
            int top = l.GetTop();
            push(l);
            l.PushNil();
            while (l.Next(top + 1))
            {
                TablePair pair;
                pair.key = LuaObject.checkVar(l, state, -2);
                pair.value = LuaObject.checkVar(l, state, -1);
                pairs.Add(pair);
                l.Pop(1);
            }
            l.SetTop(top);
            return pairs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
