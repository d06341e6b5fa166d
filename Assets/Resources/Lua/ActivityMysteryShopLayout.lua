-- The mystery shop activity: its reward tiers, the wares of game table mystery_shop; Go opens the mystery shop.
local S = ActivityPlayerShortTermDataManager

return {type = ActivityType.MysteryShop, prefab = "ActivityMysteryShopLayout", Fill = function(root)
  local lines = {}
  for _, row in ipairs(activityDataManager.Table("mystery_shop")) do
    lines[#lines + 1] = row.ware_content.ware_name .. " x" .. row.ware_content.ware_quantity .. ": " .. row.coin_price .. " (" .. row.off_price .. " off)"
  end
  S.Fill(ActivityType.MysteryShop, root, lines, function() LuaEventManager.PostCSEvent("openShopView", "MysteryShop") end)
end}
