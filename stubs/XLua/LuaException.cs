// Stand-in for xLua's LuaException (xLua runtime stand-in, not xLua): a Lua error seen from C#.
using System;

namespace XLua
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }
}
