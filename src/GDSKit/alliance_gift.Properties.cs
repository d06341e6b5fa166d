/*
 * A plain record for one alliance gift: integer properties for ids, required levels, star, titles
 * and user type, plus string properties for name, limit and reward, all freely settable.
 */
using LuaInterface;
using LuaTable = LuaInterface.LuaTable;

namespace GDSKit
{
	public class alliance_gift
	{
		public int cost_id{ get; set; }
		public int dexterityLevel{ get; set; }
		public int id{ get; set; }
		public string limit{ get; set; }
		public string name{ get; set; }
		public int playerLevel{ get; set; }
		public string reward_gift{ get; set; }
		public int star{ get; set; }
		public int team_id{ get; set; }
		public int title{ get; set; }
		public int title2{ get; set; }
		public int user_type{ get; set; }
		public int vipLevel{ get; set; }
	}
}
