using LuaInterface;
using LuaTable = LuaInterface.LuaTable;

namespace GDSKit
{
	public partial class allianceGiftService
	{
	}
}
