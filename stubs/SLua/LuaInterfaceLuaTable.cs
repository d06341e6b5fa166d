// Stands in for SLua's LuaInterface.LuaTable: src only names it in a using alias; the working table is SLua.LuaTable.
namespace LuaInterface
{
    public class LuaTable
    {
    }
}
