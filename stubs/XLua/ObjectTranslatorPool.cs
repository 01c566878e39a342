// Stand-in for xLua's ObjectTranslatorPool (xLua runtime stand-in, not xLua): finds the translator
// of the LuaEnv that a Lua state (or one of its coroutine threads) belongs to.
using System;
using System.Collections.Generic;

namespace XLua
{
    public class ObjectTranslatorPool
    {
        public static readonly ObjectTranslatorPool Instance = new ObjectTranslatorPool();

        readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();
        readonly object gate = new object();

        public void Add(IntPtr L, ObjectTranslator translator)
        {
            lock (gate)
            {
                translators[L] = translator;
            }
        }

        /// <summary>
        /// The translator of L's LuaEnv; a coroutine thread is looked up by its main state.
        /// </summary>
        public ObjectTranslator Find(IntPtr L)
        {
            lock (gate)
            {
                ObjectTranslator translator;
                if (translators.TryGetValue(L, out translator))
                {
                    return translator;
                }
                KeraLua.Lua lua = KeraLua.Lua.FromIntPtr(L);
                if (lua != null && translators.TryGetValue(lua.MainThread.Handle, out translator))
                {
                    return translator;
                }
                throw new InvalidOperationException("no LuaEnv owns this Lua state");
            }
        }

        public void Remove(IntPtr L)
        {
            lock (gate)
            {
                translators.Remove(L);
            }
        }
    }
}
