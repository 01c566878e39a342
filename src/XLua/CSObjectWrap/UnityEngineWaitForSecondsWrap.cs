/*
 * Exposes UnityEngine.WaitForSeconds to Lua. __Register finds the translator for the Lua state,
 * registers the type with no instance members, and gives its class table __CreateInstance as the
 * constructor. Calling the class from Lua reaches __CreateInstance, which builds a WaitForSeconds
 * and pushes it back to Lua.
 */
using System;
using XLua;
using UnityEngine;
using UnityEngine.SceneManagement;
using UI = UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
  
namespace XLua.CSObjectWrap
{
    public class UnityEngineWaitForSecondsWrap
    {
        
        public UnityEngineWaitForSecondsWrap()
        {
        }
        
        
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Utils.BeginObjectRegister(typeof(UnityEngine.WaitForSeconds), L, translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(typeof(UnityEngine.WaitForSeconds), L, translator, null, null, null, null, null);
            Utils.BeginClassRegister(typeof(UnityEngine.WaitForSeconds), L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(typeof(UnityEngine.WaitForSeconds), L, translator);
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Index 1 holds the class table itself, so a call like WaitForSeconds(0.5) gives a
                // top of 2 with the number at index 2. Any other argument count or type falls
                // through to the error at the end.
                if ((LuaDLL.Lua.lua_gettop(L) == 2) && (LuaDLL.Lua.lua_type(L, 2) == LuaTypes.LUA_TNUMBER))
                {
                    // lua_tonumber yields a double, which is narrowed to float for the
                    // constructor.
                    float time = ((float)(LuaDLL.Lua.lua_tonumber(L, 2)));
                    UnityEngine.WaitForSeconds gen_ret = new UnityEngine.WaitForSeconds(time);
                    translator.Push(L, gen_ret);
                    // Returning 1 tells Lua that exactly one result, the new object, was pushed.
                    return 1;
                }
                
            }
            catch(System.Exception e)
            {
                // Any exception is reported to Lua as an error message carrying the exception
                // text.
                return LuaDLL.Lua.luaL_error(L, "c# exception:" + e);
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to UnityEngine.WaitForSeconds constructor!");
            
        }
        
    }
}
