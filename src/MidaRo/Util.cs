using UnityEngine;
using System;

namespace MidaRo
{
    public class Util
    {
        public static void Log(string str)
        {
            Debug.Log(str);
        }

        public static void LogWarning(string str)
        {
            Debug.LogWarning(str);
        }

        public static void LogError(string str)
        {
            Debug.LogError(str);
        }

        /// <summary>
        /// Calls the Lua function module.func; null when Lua has not started or the function is missing.
        /// </summary>
        public static object[] CallMethod(string module, string func, params object[] args)
        {
            LuaManager luaMgr = AppFacade.Instance.GetManager<LuaManager>("LuaManager");
            if (luaMgr == null) return null;
            return luaMgr.CallFunction(module + "." + func, args);
        }

        public static void ClearMemory()
        {
            GC.Collect();
            LuaManager luaMgr = AppFacade.Instance.GetManager<LuaManager>("LuaManager");
            if (luaMgr != null) luaMgr.LuaGC();
        }

        public static string GetEquipmentCode()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        /// <summary>
        /// 1 PC, 2 Android, 3 iOS.
        /// </summary>
        public static int GetRunPlatform()
        {
            if (Application.platform == RuntimePlatform.Android) return 2;
            if (Application.platform == RuntimePlatform.IPhonePlayer) return 3;
            return 1;
        }

        public static void ExitApp()
        {
            Application.Quit();
        }
    }
}
