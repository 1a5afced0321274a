// Stand-in for XLua (the Lua bridge is not available here): its code-generation attributes, which
// mark types for hot-fixing and do nothing, and LuaEnv, which runs Lua source through MoonSharp.
using System;
using System.Linq;
using System.Text;
using MoonSharp.Interpreter;

namespace XLua
{
    public enum HotfixFlag { Stateless }
    public enum GenFlag { No }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class HotfixAttribute : Attribute
    {
        public HotfixAttribute(HotfixFlag flag = HotfixFlag.Stateless) { }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class LuaCallCSharpAttribute : Attribute
    {
        public LuaCallCSharpAttribute(GenFlag flag = GenFlag.No) { }
    }

    public class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
    }

    // One Lua state: globals persist across DoString calls; Lua's print goes to Debug.Log.
    public class LuaEnv : IDisposable
    {
        Script script = new Script(CoreModules.Preset_Complete);

        public LuaEnv() { script.Options.DebugPrint = s => UnityEngine.Debug.Log("LUA: " + s); }

        public object[] DoString(byte[] chunk, string chunkName = "chunk", Table env = null) =>
            DoString(Encoding.UTF8.GetString(chunk), chunkName, env);

        public object[] DoString(string chunk, string chunkName = "chunk", Table env = null)
        {
            if (script == null) throw new InvalidOperationException("this lua env had disposed!");
            DynValue r;
            try { r = script.DoString(chunk, env, chunkName); }
            catch (InterpreterException e) { throw new LuaException(e.DecoratedMessage ?? e.Message); }
            var all = r.Type == DataType.Tuple ? r.Tuple : r.Type == DataType.Void ? new DynValue[0] : new[] { r };
            return all.Length == 0 ? null : all.Select(v => v.ToObject()).ToArray();
        }

        public void Dispose() => script = null;
    }
}
