// Stand-in for xLua's Utils registration calls (xLua runtime stand-in, not xLua). A generated wrap
// class registers a C# type in two steps, each a Begin/End pair:
// - the object side: the metatable of the type's objects, with tables of instance methods,
//   getters and setters between Begin and End, turned into __index/__newindex by End;
// - the class side: the table CS.<namespace>.<name> that scripts see, with static fields,
//   static getters and setters, and a constructor that runs when the table is called
//   (`CS.UnityEngine.WaitForSeconds(1)` calls it with the class table first, then 1).
using System;
using KeraLua;

namespace XLua
{
    public static class Utils
    {
        /// <summary>
        /// Pushes the type's object metatable and empty tables for its methods, getters and setters
        /// (sized by the counts); EndObjectRegister takes the four off again.
        /// </summary>
        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int metaCount, int methodCount, int getterCount, int setterCount, int typeId = -1)
        {
            KeraLua.Lua lua = KeraLua.Lua.FromIntPtr(L);
            translator.PushTypeMetatable(lua, type);
            lua.CreateTable(0, methodCount);
            lua.CreateTable(0, getterCount);
            lua.CreateTable(0, setterCount);
        }

        /// <summary>
        /// Gives the type's objects their members: a key is looked up in the methods, then the
        /// getters, then arrayIndexer (integer keys), csIndexer, and the registered base type;
        /// assignment goes to the setters, arrayNewIndexer, csNewIndexer, the base type, or fails.
        /// </summary>
        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, LuaDLL.lua_CSFunction csIndexer, LuaDLL.lua_CSFunction csNewIndexer, Type baseType, LuaDLL.lua_CSFunction arrayIndexer, LuaDLL.lua_CSFunction arrayNewIndexer)
        {
            KeraLua.Lua lua = KeraLua.Lua.FromIntPtr(L);
            int meta = lua.GetTop() - 3;
            int methods = meta + 1;
            int getters = meta + 2;
            int setters = meta + 3;

            lua.RawGetInteger(LuaRegistry.Index, translator.luaEnv.indexerRef);
            lua.PushCopy(methods);
            lua.PushCopy(getters);
            PushFunctionOrNil(L, translator, csIndexer);
            PushFunctionOrNil(L, translator, arrayIndexer);
            PushBaseField(lua, translator, baseType, "__index");
            ObjectTranslator.CallHelper(lua, 5);
            lua.PushString("__index");
            lua.Insert(-2);
            lua.RawSet(meta);

            lua.RawGetInteger(LuaRegistry.Index, translator.luaEnv.newIndexerRef);
            lua.PushCopy(setters);
            PushFunctionOrNil(L, translator, csNewIndexer);
            PushFunctionOrNil(L, translator, arrayNewIndexer);
            PushBaseField(lua, translator, baseType, "__newindex");
            ObjectTranslator.CallHelper(lua, 4);
            lua.PushString("__newindex");
            lua.Insert(-2);
            lua.RawSet(meta);

            translator.MarkRegistered(type);
            lua.SetTop(meta - 1);
        }

        /// <summary>
        /// Pushes the class table (sized by classFieldCount), its metatable, whose __call is creator
        /// when there is one, and empty tables for static getters and setters; EndClassRegister takes
        /// the four off again.
        /// </summary>
        public static void BeginClassRegister(Type type, IntPtr L, LuaDLL.lua_CSFunction creator, int classFieldCount, int staticGetterCount, int staticSetterCount)
        {
            KeraLua.Lua lua = KeraLua.Lua.FromIntPtr(L);
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            lua.CreateTable(0, classFieldCount);
            lua.NewTable();
            if (creator != null)
            {
                lua.PushString("__call");
                translator.PushCSFunction(L, creator);
                lua.RawSet(-3);
            }
            lua.CreateTable(0, staticGetterCount);
            lua.CreateTable(0, staticSetterCount);
        }

        /// <summary>
        /// Gives the class table its static getters and setters and puts it in CS under the type's
        /// full name (a nested type under its outer class).
        /// </summary>
        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            KeraLua.Lua lua = KeraLua.Lua.FromIntPtr(L);
            int cls = lua.GetTop() - 3;
            int meta = cls + 1;

            lua.PushString("__index");
            lua.RawGetInteger(LuaRegistry.Index, translator.luaEnv.staticIndexerRef);
            lua.PushCopy(cls + 2);
            ObjectTranslator.CallHelper(lua, 1);
            lua.RawSet(meta);

            lua.PushString("__newindex");
            lua.RawGetInteger(LuaRegistry.Index, translator.luaEnv.staticNewIndexerRef);
            lua.PushCopy(cls + 3);
            ObjectTranslator.CallHelper(lua, 1);
            lua.RawSet(meta);

            lua.PushCopy(meta);
            lua.SetMetaTable(cls);

            lua.RawGetInteger(LuaRegistry.Index, translator.luaEnv.placeRef);
            lua.PushString(type.FullName);
            lua.PushCopy(cls);
            ObjectTranslator.CallHelper(lua, 2);
            lua.SetTop(cls - 1);
        }

        static void PushFunctionOrNil(IntPtr L, ObjectTranslator translator, LuaDLL.lua_CSFunction f)
        {
            if (f == null)
            {
                KeraLua.Lua.FromIntPtr(L).PushNil();
            }
            else
            {
                translator.PushCSFunction(L, f);
            }
        }

        // Pushes field name of baseType's object metatable, or nil when no wrapper registered it.
        static void PushBaseField(KeraLua.Lua lua, ObjectTranslator translator, Type baseType, string name)
        {
            if (baseType == null || !translator.IsRegistered(baseType))
            {
                lua.PushNil();
                return;
            }
            translator.PushTypeMetatable(lua, baseType);
            lua.PushString(name);
            lua.RawGet(-2);
            lua.Remove(-2);
        }
    }
}
