// Stand-in for xLua's DelegateBridgeBase (xLua runtime stand-in, not xLua): what a generated
// DelegateBridge adapter needs to call one Lua function: its LuaEnv, the function's registry
// reference and the message handler's reference. LuaEnv.Bind makes one.
using System;

namespace XLua
{
    public abstract class DelegateBridgeBase : IDisposable
    {
        protected internal LuaEnv luaEnv;
        protected internal int luaReference;
        protected internal int errorFuncRef;

        /// <summary>
        /// Lets the Lua function go: its registry reference is released.
        /// </summary>
        public virtual void Dispose()
        {
            if (luaEnv != null && !luaEnv.IsDisposed)
            {
                luaEnv.ReleaseRef(luaReference);
            }
            luaEnv = null;
        }
    }
}
