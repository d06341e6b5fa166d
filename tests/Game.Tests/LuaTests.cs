using SLua;
using Xunit;

public class LuaTests
{
    // A chunk calls LuaEventManager.PostCSEvent through the binding Lua_LuaEventManager.reg made:
    // the table it passes reaches ActivityLuaManager, whose keys arrive as Lua numbers.
    [Fact]
    public void LuaChunkCallsTheBoundStatic()
    {
        LuaState state = new LuaState();
        try
        {
            Lua_LuaEventManager.reg(state.L);
            state.doString("LuaEventManager.PostCSEvent('updateActivityOpen', {[20] = true})");

            Assert.True(ActivityLuaManager.GetInstance().GetOpen(ActivityType.Arena));
        }
        finally
        {
            state.Dispose();
        }
    }
}
