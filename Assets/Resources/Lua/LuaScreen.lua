-- What the Lua-drawn screens share: a screen is its prefab (UI/Lua/<name>) under the GUI container, made on first
-- open and shown again after; widgets are its children by name; a list holds copies of the LuaListItem prefab.
LuaScreen = {screens = {}, layouts = {}}

-- Keeps response responseId (listed in Config/LuaCareResponseConfig) in LuaData under name.
function LuaScreen.Keep(name, responseId)
  LuaNet.AddHandler(responseId, function(message) LuaData[name] = message end)
end

-- Sends requestId with no more than its RqData (the requests that ask for a list).
function LuaScreen.SendEmpty(requestId, onSuccess)
  local seqNum = LuaNetWorkManager.GetRequestVOSeqNum()
  LuaNetWorkManager.SendProto(requestId, seqNum, LuaUtils.EncodeRequest("RqData", {seqNum = seqNum}), true, onSuccess, nil)
  return seqNum
end

function LuaScreen.Find(root, path)
  local t = root.transform:Find(path)
  return t and t.gameObject
end

function LuaScreen.SetText(root, path, text)
  LuaScreen.Find(root, path):GetComponent("UILabel").text = tostring(text)
end

function LuaScreen.OnClick(root, path, fn)
  UIEventListener.Get(LuaScreen.Find(root, path)).onClick = fn
end

-- Shows the screen `name`, its btnClose hiding it again.
function LuaScreen.Open(name)
  local root = LuaScreen.screens[name]
  if root == nil then
    root = LuaResMananger.LoadPrefab(name, App.GUIMgr.uiContainer)
    root.name = name
    LuaScreen.screens[name] = root
    LuaScreen.OnClick(root, "btnClose", function() root:SetActive(false) end)
  end
  root:SetActive(true)
  return root
end

-- The entries of a C# list as a Lua array.
function LuaScreen.Items(list)
  local items = {}
  if list ~= nil then
    for i = 0, list.Count - 1 do items[#items + 1] = list:getItem(i) end
  end
  return items
end

-- One item per entry under root's child `path`: fill(item, entry) sets its lblName, lblInfo and btn/lblBtn.
function LuaScreen.FillList(root, path, entries, fill)
  local list = LuaScreen.Find(root, path)
  local count = list.transform.childCount
  for i, entry in ipairs(entries) do
    local item = i <= count and list.transform:GetChild(i - 1).gameObject or LuaResMananger.LoadPrefab("LuaListItem", list)
    item.name = "item" .. i
    item:SetActive(true)
    fill(item, entry)
  end
  for i = #entries + 1, count do list.transform:GetChild(i - 1).gameObject:SetActive(false) end
end

-- UILayoutManager.OpenLayout: the layout that a screen registered under that name.
function LuaEvents.openLayout(name, param)
  local open = LuaScreen.layouts[name]
  if open ~= nil then open(param) end
end
