using System;
using System.Collections;
using System.IO;
using System.Reflection;
using common;
using NetKit;
using ProtoBuf.Meta;
using proto_structs;
using SLua;

/// <summary>
/// What the Lua scripts need of the protobuf messages (bound by Lua_LuaUtils): a response's bytes
/// as the proto class ProtoConfig registers for its id, and a request built in Lua as bytes.
/// </summary>
public class LuaUtils
{
    public static object DecodeResponse(int responseId, ByteArray data)
    {
        Type type = ProtoConfig.GetAllRegisteredResponseProto()[(ResponseId)responseId];
        return RuntimeTypeModel.Default.Deserialize(new MemoryStream(data.data), null, type);
    }

    /// <summary>
    /// The request proto_structs.protoName with the table's fields (a table for a message or a
    /// repeated field), serialized by protobuf-net.
    /// </summary>
    public static ByteArray EncodeRequest(string protoName, LuaTable request)
    {
        object rq = FromLua(typeof(RqData).Assembly.GetType("proto_structs." + protoName, true), request);
        MemoryStream stream = new MemoryStream();
        RuntimeTypeModel.Default.Serialize(stream, rq);
        return new ByteArray(stream.ToArray());
    }

    /// <summary>
    /// Every row of the game data table GDSKit.table, as its Find gives them.
    /// </summary>
    public static IList GetGDSRows(string table)
    {
        MethodInfo find = typeof(GDSKit.GDSMgr).Assembly.GetType("GDSKit." + table, true).GetMethod("Find");
        Type filter = find.GetParameters()[0].ParameterType;
        return (IList)find.Invoke(null, new object[] { Delegate.CreateDelegate(filter, typeof(LuaUtils).GetMethod("AnyRow", BindingFlags.NonPublic | BindingFlags.Static)) });
    }

    static bool AnyRow(object row)
    {
        return true;
    }

    static object FromLua(Type type, object value)
    {
        LuaTable table = value as LuaTable;
        if (table == null)
        {
            return type.IsEnum ? Enum.ToObject(type, Convert.ToInt64(value)) : Convert.ChangeType(value, type);
        }
        object o = Activator.CreateInstance(type);
        foreach (LuaTable.TablePair pair in table)
        {
            PropertyInfo property = type.GetProperty((string)pair.key);
            IList list = property.GetValue(o, null) as IList;
            if (list != null && property.PropertyType.IsGenericType)
            {
                Type item = property.PropertyType.GetGenericArguments()[0];
                foreach (LuaTable.TablePair element in (LuaTable)pair.value)
                {
                    list.Add(FromLua(item, element.value));
                }
            }
            else
            {
                property.SetValue(o, FromLua(property.PropertyType, pair.value), null);
            }
        }
        return o;
    }
}
