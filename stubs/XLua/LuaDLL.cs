// Stand-in for xLua's LuaDLL (xLua runtime stand-in, not xLua): the Lua C API calls that the
// generated bridge code and wrappers make, each handed on to the KeraLua package's Lua 5.4.
using System;
using KeraLua;

namespace XLua.LuaDLL
{
    /// <summary>
    /// A C# function that Lua calls: it reads its arguments from the stack of L and returns how many
    /// results it pushed.
    /// </summary>
    public delegate int lua_CSFunction(IntPtr L);

    public static class Lua
    {
        static KeraLua.Lua State(IntPtr L)
        {
            KeraLua.Lua lua = KeraLua.Lua.FromIntPtr(L);
            if (lua == null)
            {
                throw new ObjectDisposedException("LuaEnv", "the Lua state is closed");
            }
            return lua;
        }

        /// <summary>
        /// Pushes the message handler kept in the registry under reference and returns its stack
        /// index, to be given to lua_pcall.
        /// </summary>
        public static int load_error_func(IntPtr L, int reference)
        {
            KeraLua.Lua lua = State(L);
            lua.RawGetInteger(LuaRegistry.Index, reference);
            return lua.GetTop();
        }

        /// <summary>
        /// Pushes the value kept in the registry under reference.
        /// </summary>
        public static void lua_getref(IntPtr L, int reference)
        {
            State(L).RawGetInteger(LuaRegistry.Index, reference);
        }

        public static int lua_pcall(IntPtr L, int nArgs, int nResults, int errfunc)
        {
            return (int)State(L).PCall(nArgs, nResults, errfunc);
        }

        public static void lua_settop(IntPtr L, int newTop)
        {
            State(L).SetTop(newTop);
        }

        public static int lua_gettop(IntPtr L)
        {
            return State(L).GetTop();
        }

        public static LuaTypes lua_type(IntPtr L, int index)
        {
            return (LuaTypes)(int)State(L).Type(index);
        }

        /// <summary>
        /// Raises a Lua error with message, prefixed by where the Lua caller stands. Use it as
        /// `return luaL_error(L, msg)` from a lua_CSFunction. Lua's own lua_error would long-jump over
        /// the managed frames of the callback, which .NET does not allow, so this pushes the runtime's
        /// error mark and the message as the function's two results instead; the Lua side of every
        /// C# function registered by ObjectTranslator turns that pair into error(message).
        /// </summary>
        public static int luaL_error(IntPtr L, string message)
        {
            KeraLua.Lua lua = State(L);
            LuaEnv env = ObjectTranslatorPool.Instance.Find(L).luaEnv;
            lua.RawGetInteger(LuaRegistry.Index, env.errorMarkRef);
            // Level 0 is the C# function, level 1 the runtime's Lua wrapper around it, level 2 the
            // script that called it.
            lua.Where(2);
            lua.PushString(message ?? "");
            lua.Concat(2);
            return 2;
        }

        public static bool lua_toboolean(IntPtr L, int index)
        {
            return State(L).ToBoolean(index);
        }

        /// <summary>
        /// The number at index, or a string that reads as one; 0 otherwise.
        /// </summary>
        public static double lua_tonumber(IntPtr L, int index)
        {
            return State(L).ToNumber(index);
        }

        /// <summary>
        /// The string at index, or a number in Lua's string form (the stack value is left as it is);
        /// null for any other value.
        /// </summary>
        public static string lua_tostring(IntPtr L, int index)
        {
            KeraLua.Lua lua = State(L);
            LuaType type = lua.Type(index);
            if (type == LuaType.String)
            {
                return lua.ToString(index, false);
            }
            if (type == LuaType.Number)
            {
                lua.PushCopy(index);
                string text = lua.ToString(-1, false);
                lua.Pop(1);
                return text;
            }
            return null;
        }

        /// <summary>
        /// The integer at index with all 64 bits; a float is truncated toward zero, a non-number
        /// that does not read as one gives 0.
        /// </summary>
        public static long lua_toint64(IntPtr L, int index)
        {
            KeraLua.Lua lua = State(L);
            if (lua.IsInteger(index))
            {
                return lua.ToInteger(index);
            }
            return unchecked((long)lua.ToNumber(index));
        }

        public static int xlua_tointeger(IntPtr L, int index)
        {
            return unchecked((int)lua_toint64(L, index));
        }

        public static void lua_pushnumber(IntPtr L, double number)
        {
            State(L).PushNumber(number);
        }

        public static void lua_pushint64(IntPtr L, long n)
        {
            State(L).PushInteger(n);
        }

        public static void xlua_pushinteger(IntPtr L, int n)
        {
            State(L).PushInteger(n);
        }

        /// <summary>
        /// Pushes str, or nil for null.
        /// </summary>
        public static void lua_pushstring(IntPtr L, string str)
        {
            KeraLua.Lua lua = State(L);
            if (str == null)
            {
                lua.PushNil();
            }
            else
            {
                lua.PushString(str);
            }
        }
    }
}
