using UnityEngine;
using LuaInterface;

namespace MidaRo
{
    /// <summary>
    /// Starts the game's Lua from the resource folder's Lua directory and calls its functions by name.
    /// </summary>
    public class LuaManager : MonoBehaviour
    {
        private LuaState lua;

        public void InitStart()
        {
            lua = new LuaState();
            lua.DoFile(AppConst.LoadAssetBundlePath + AppConst.LuaTempDir + "Main.lua");
        }

        public object[] CallFunction(string funcName, params object[] args)
        {
            LuaFunction func = lua == null ? null : lua.GetFunction(funcName);
            if (func == null) return null;
            object[] result = func.Call(args);
            func.Dispose();
            return result;
        }

        public void LuaGC()
        {
            if (lua != null) lua.Collect();
        }
    }
}
