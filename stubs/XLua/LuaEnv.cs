// Stand-in for xLua's LuaEnv (xLua runtime stand-in, not xLua): one Lua 5.4 state of the KeraLua
// package with the standard libraries, the CS table that registered C# classes appear in, the
// message handler the bridge code calls with, and the translator of its C# objects.
using System;
using KeraLua;

namespace XLua
{
    public class LuaEnv : IDisposable
    {
        // The runtime's Lua side: the error mark that luaL_error returns, the wrapper that turns it
        // into a Lua error, the message handler, the metamethods of registered classes, and the
        // CS table.
        const string RuntimeChunk = @"
local ERR = {}
local CS = {}
rawset(_G, 'CS', CS)
local function check(first, ...)
  if rawequal(first, ERR) then error((...), 0) end
  return first, ...
end
local H = { err = ERR }
function H.errfunc(e)
  if type(e) == 'string' then return debug.traceback(e, 2) end
  return e
end
function H.wrap(raw)
  return function(...) return check(raw(...)) end
end
function H.indexer(methods, getters, csindexer, arrayindexer, base)
  return function(obj, key)
    local m = rawget(methods, key)
    if m ~= nil then return m end
    local g = rawget(getters, key)
    if g ~= nil then return g(obj) end
    if arrayindexer ~= nil and math.type(key) == 'integer' then return arrayindexer(obj, key) end
    if csindexer ~= nil then return csindexer(obj, key) end
    if base ~= nil then return base(obj, key) end
    return nil
  end
end
function H.newindexer(setters, csnewindexer, arraynewindexer, base)
  return function(obj, key, value)
    local s = rawget(setters, key)
    if s ~= nil then return s(obj, value) end
    if arraynewindexer ~= nil and math.type(key) == 'integer' then return arraynewindexer(obj, key, value) end
    if csnewindexer ~= nil then return csnewindexer(obj, key, value) end
    if base ~= nil then return base(obj, key, value) end
    error('cannot set ' .. tostring(key) .. ' on ' .. tostring(obj), 2)
  end
end
function H.staticindexer(getters)
  return function(cls, key)
    local g = rawget(getters, key)
    if g ~= nil then return g() end
    return nil
  end
end
function H.staticnewindexer(setters)
  return function(cls, key, value)
    local s = rawget(setters, key)
    if s ~= nil then return s(value) end
    error('cannot set static ' .. tostring(key), 2)
  end
end
function H.place(fullname, cls)
  local parts = {}
  for part in string.gmatch(fullname, '[^%.%+]+') do parts[#parts + 1] = part end
  local t = CS
  for i = 1, #parts - 1 do
    local n = rawget(t, parts[i])
    if n == nil then n = {}; rawset(t, parts[i], n) end
    t = n
  end
  rawset(t, parts[#parts], cls)
end
return H
";

        readonly KeraLua.Lua lua;

        public IntPtr rawL { get; private set; }

        public ObjectTranslator translator { get; private set; }

        public bool IsDisposed { get; private set; }

        internal readonly int errorFuncRef;
        internal readonly int errorMarkRef;
        internal readonly int wrapRef;
        internal readonly int indexerRef;
        internal readonly int newIndexerRef;
        internal readonly int staticIndexerRef;
        internal readonly int staticNewIndexerRef;
        internal readonly int placeRef;

        public LuaEnv()
        {
            lua = new KeraLua.Lua(true);
            rawL = lua.Handle;
            translator = new ObjectTranslator(this, rawL);
            ObjectTranslatorPool.Instance.Add(rawL, translator);
            if (lua.LoadString(RuntimeChunk, "xlua_runtime") != LuaStatus.OK || lua.PCall(0, 1, 0) != LuaStatus.OK)
            {
                string message = lua.ToString(-1, false);
                Dispose();
                throw new LuaException("runtime did not load: " + message);
            }
            errorFuncRef = HelperRef("errfunc");
            errorMarkRef = HelperRef("err");
            wrapRef = HelperRef("wrap");
            indexerRef = HelperRef("indexer");
            newIndexerRef = HelperRef("newindexer");
            staticIndexerRef = HelperRef("staticindexer");
            staticNewIndexerRef = HelperRef("staticnewindexer");
            placeRef = HelperRef("place");
            lua.Pop(1);
        }

        int HelperRef(string name)
        {
            lua.PushString(name);
            lua.RawGet(-2);
            return lua.Ref(LuaRegistry.Index);
        }

        /// <summary>
        /// Runs chunk and returns its results as C# values (integers as long, other numbers as
        /// double, C# objects as themselves). A Lua error becomes a LuaException.
        /// </summary>
        public object[] DoString(string chunk, string chunkName = "chunk")
        {
            CheckOpen();
            int oldTop = lua.GetTop();
            int errFunc = LuaDLL.Lua.load_error_func(rawL, errorFuncRef);
            if (lua.LoadString(chunk, chunkName) != LuaStatus.OK || lua.PCall(0, -1, errFunc) != LuaStatus.OK)
            {
                ThrowExceptionFromError(oldTop);
            }
            int count = lua.GetTop() - errFunc;
            object[] results = new object[count];
            for (int i = 0; i < count; i++)
            {
                results[i] = translator.GetObject(rawL, errFunc + 1 + i, typeof(object));
            }
            lua.SetTop(oldTop);
            return results;
        }

        /// <summary>
        /// A bridge of type T to the function in the global globalName.
        /// </summary>
        public T Bind<T>(string globalName) where T : DelegateBridgeBase, new()
        {
            CheckOpen();
            if (lua.GetGlobal(globalName) != LuaType.Function)
            {
                lua.Pop(1);
                throw new LuaException("global " + globalName + " is not a function");
            }
            T bridge = new T();
            bridge.luaEnv = this;
            bridge.luaReference = lua.Ref(LuaRegistry.Index);
            bridge.errorFuncRef = errorFuncRef;
            return bridge;
        }

        internal void ReleaseRef(int reference)
        {
            lua.Unref(LuaRegistry.Index, reference);
        }

        /// <summary>
        /// Takes the error value that a failed call left on top of the stack, sets the stack back to
        /// oldTop and throws it as a LuaException (a C# exception given to error() is thrown as
        /// itself).
        /// </summary>
        public void ThrowExceptionFromError(int oldTop)
        {
            object error = translator.GetObject(rawL, -1, typeof(object));
            string message = LuaDLL.Lua.lua_tostring(rawL, -1);
            if (message == null)
            {
                message = error != null ? error.ToString() : "(error object is a " + lua.TypeName(-1) + " value)";
            }
            lua.SetTop(oldTop);
            Exception thrown = error as Exception;
            if (thrown != null)
            {
                throw thrown;
            }
            throw new LuaException(message);
        }

        void CheckOpen()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException("LuaEnv");
            }
        }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }
            IsDisposed = true;
            // The finalizers of C# objects still in Lua run while the state closes; they need the
            // translator, so it leaves the pool afterwards.
            lua.Close();
            ObjectTranslatorPool.Instance.Remove(rawL);
        }
    }
}
