// Stand-in for the game's Lua binding runtime (LuaInterface), which no registry serves: the few
// calls that the game makes, handed on to NLua, the NuGet package that runs Lua 5.4.
using System;
using System.Text;
using UnityEngine;

namespace LuaInterface
{
    public class LuaState
    {
        NLua.Lua lua = new NLua.Lua();

        public LuaState()
        {
            lua.State.Encoding = Encoding.UTF8;
            lua.RegisterFunction("print", typeof(LuaState).GetMethod("Print"));
        }

        // Lua's print goes to the engine's log, so that its lines come in order with the game's.
        public static void Print(params object[] args)
        {
            Debug.Log(string.Join("\t", args));
        }

        public void DoFile(string fileName)
        {
            lua.DoFile(fileName);
        }

        // A dotted name is looked up a part at a time, so that a missing module gives null:
        // NLua ends the process when Lua indexes nil.
        public LuaFunction GetFunction(string funcName)
        {
            string[] parts = funcName.Split('.');
            object obj = lua[parts[0]];
            for (int i = 1; i < parts.Length; i++)
            {
                NLua.LuaTable table = obj as NLua.LuaTable;
                obj = table == null ? null : table[parts[i]];
            }
            NLua.LuaFunction func = obj as NLua.LuaFunction;
            return func == null ? null : new LuaFunction(func);
        }

        public void Collect()
        {
            lua.State.GarbageCollector(KeraLua.LuaGC.Collect, 0);
        }
    }

    public class LuaFunction : IDisposable
    {
        NLua.LuaFunction func;

        public LuaFunction(NLua.LuaFunction func)
        {
            this.func = func;
        }

        public object[] Call(params object[] args)
        {
            if (func == null) throw new ObjectDisposedException("LuaFunction");
            return func.Call(args);
        }

        public void Dispose()
        {
            func.Dispose();
            func = null;
        }
    }
}
