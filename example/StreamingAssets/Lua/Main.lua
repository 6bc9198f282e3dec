-- The game's Lua start, as the example ships it: what the host's keys and the Android side's
-- messages reach. Each function prints what it gets and answers with its own name.
local function handler(module, name)
    return function(...)
        print(module .. "." .. name, ...)
        return name
    end
end

GlobalListener = {
    OnApplicationExitGame = handler("GlobalListener", "OnApplicationExitGame"),
    AndroidSimulatorCheckResultFun = handler("GlobalListener", "AndroidSimulatorCheckResultFun"),
}

GamePayHandle = {}
for _, name in ipairs({ "BDPayResult", "WXPayTips", "WXLoginCallFun", "QQLoginCallFun", "IOSPayVerify" }) do
    GamePayHandle[name] = handler("GamePayHandle", name)
end

print("Lua 已启动")
