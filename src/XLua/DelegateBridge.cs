/*
 * Adapts a Lua function, held by reference in this bridge, to strongly typed C# signatures so that
 * C# code can call it like an ordinary method. Each method runs the same sequence on the shared
 * raw Lua state. It pushes an error handler, then the referenced function, then each C# argument
 * through the translator or a raw integer push. It then makes a protected call and converts the
 * results, read at fixed slots just above the handler, back into C# values. Finally it cuts the
 * stack back to where it started. The fields luaEnv, errorFuncRef and luaReference are read by
 * every method but never set here, and the methods keep no state of their own between calls.
 */
using System;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Calls the Lua function with p0 and a string-to-Transform pair and reads its first result
        /// as a boolean; in the Lua C API nil and false read as false, and so does a missing
        /// result, because the call pads it with nil.
        /// </summary>
        public bool __Gen_Delegate_Imp116(object p0, KeyValuePair<string, UnityEngine.Transform> p1)
        {
            // Every stack index used below is relative to this raw state, so all reads and the
            // final truncation must use the same L.
            RealStatePtr L = luaEnv.rawL;
            // The handler pushed here sits at index errFunc. For example, with 3 values already on
            // the stack errFunc is 4, the function lands at 5 and the arguments at 6 and 7, and
            // after the call the first result replaces the function at 5, which is errFunc + 1.
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            // The target function is fetched from the registry by luaReference and must be pushed
            // before its arguments, because lua_pcall expects the function directly below them.
            LuaAPI.lua_getref(L, luaReference);
            // p0 goes through PushAny because its static type is object, so the translator picks
            // the Lua representation from the runtime value.
            translator_.PushAny(L, p0);
            // The pair uses the typed Push overload; the order of these pushes becomes the Lua
            // parameter order.
            translator_.Push(L, p1);
            
            // The argument count 2 must match the pushes above, and the result count 1 makes Lua
            // pad with nil or drop extras so that exactly one value sits at errFunc + 1; passing
            // errFunc makes the pushed handler process any error raised inside the call.
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            // A non-zero status means the Lua function raised an error, which is handed over with
            // errFunc - 1, the stack height this method started from.
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The result is read before the stack is cut, since after the settop below that slot
            // no longer holds it.
            bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
            // Dropping to errFunc - 1 removes the handler and the result together, leaving the
            // caller's stack exactly as it was; without it every call would leave two extra slots
            // behind.
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Takes one object argument and expects one result, which the translator converts to a
        /// string collection; GetObject is given the target type and its return is then cast to
        /// that interface.
        /// </summary>
        public System.Collections.Generic.ICollection<System.String> __Gen_Delegate_Imp117(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            // With one argument the single result replaces the function at errFunc + 1, the same
            // slot as in the two-argument case.
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.Generic.ICollection<System.String> __gen_ret = (System.Collections.Generic.ICollection<System.String>)translator_.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.ICollection<System.String>));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Same single-argument shape as the string-collection variant, differing only in asking
        /// the translator for a collection of Transforms.
        /// </summary>
        public System.Collections.Generic.ICollection<UnityEngine.Transform> __Gen_Delegate_Imp118(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.Generic.ICollection<UnityEngine.Transform> __gen_ret = (System.Collections.Generic.ICollection<UnityEngine.Transform>)translator_.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.ICollection<UnityEngine.Transform>));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Takes the same arguments as the boolean variant above but expects no result, so nothing
        /// is read back after the call.
        /// </summary>
        public void __Gen_Delegate_Imp119(object p0, KeyValuePair<string, UnityEngine.Transform> p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            translator_.Push(L, p1);
            
            // A result count of 0 discards whatever the Lua function returns; after a successful
            // call only the handler remains, and the settop below still has to remove it.
            int __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Returns an enumerator over string-to-Transform pairs, built from the Lua function's
        /// single result via GetObject and a cast.
        /// </summary>
        public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<System.String, UnityEngine.Transform>> __Gen_Delegate_Imp120(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<System.String, UnityEngine.Transform>> __gen_ret = (System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<System.String, UnityEngine.Transform>>)translator_.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<System.String, UnityEngine.Transform>>));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Passes an object, a position vector and a rotation, and converts the single result to a
        /// GameObject.
        /// </summary>
        public UnityEngine.GameObject __Gen_Delegate_Imp121(object p0, UnityEngine.Vector3 p1, UnityEngine.Quaternion p2)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            // Vector3 and Quaternion use dedicated push helpers on the translator rather than the
            // generic PushAny used for p0.
            translator_.PushUnityEngineVector3(L, p1);
            translator_.PushUnityEngineQuaternion(L, p2);
            
            // Three pushes, so the argument count is 3; the result still lands at errFunc + 1
            // because the function slot is directly above the handler whatever the argument count.
            int __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.GameObject __gen_ret = (UnityEngine.GameObject)translator_.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Two object arguments and one result, converted to SpawnPool through GetObject and a
        /// cast.
        /// </summary>
        public SoccerVR.SpawnPool __Gen_Delegate_Imp122(object p0, object p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            translator_.PushAny(L, p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SoccerVR.SpawnPool __gen_ret = (SoccerVR.SpawnPool)translator_.GetObject(L, errFunc + 1, typeof(SoccerVR.SpawnPool));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Same as the two-argument SpawnPool variant with a third object argument, hence 3 as the
        /// argument count.
        /// </summary>
        public SoccerVR.SpawnPool __Gen_Delegate_Imp123(object p0, object p1, object p2)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            translator_.PushAny(L, p1);
            translator_.PushAny(L, p2);
            
            int __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SoccerVR.SpawnPool __gen_ret = (SoccerVR.SpawnPool)translator_.GetObject(L, errFunc + 1, typeof(SoccerVR.SpawnPool));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Maps a Lua function that returns two values onto a C# bool return plus an out parameter:
        /// the first Lua result becomes the return value and the second fills p2.
        /// </summary>
        public bool __Gen_Delegate_Imp124(object p0, object p1, out SoccerVR.SpawnPool p2)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            translator_.PushAny(L, p1);
            
            // Requesting 2 results places them at errFunc + 1 and errFunc + 2; if the Lua function
            // returns only one value, the second slot holds nil.
            int __gen_error = LuaAPI.lua_pcall(L, 2, 2, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Both reads use absolute slots, so their order does not matter, but both must happen
            // before the settop below discards them.
            p2 = (SoccerVR.SpawnPool)translator_.GetObject(L, errFunc + 2, typeof(SoccerVR.SpawnPool));
            bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
            // A single truncation removes the handler and both results.
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Builds an enumerator over string-to-SpawnPool pairs from the single Lua result.
        /// </summary>
        public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<System.String, SoccerVR.SpawnPool>> __Gen_Delegate_Imp125(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<System.String, SoccerVR.SpawnPool>> __gen_ret = (System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<System.String, SoccerVR.SpawnPool>>)translator_.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<System.String, SoccerVR.SpawnPool>>));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// One object argument in and one AssetBundle out, through GetObject and a cast.
        /// </summary>
        public UnityEngine.AssetBundle __Gen_Delegate_Imp126(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.AssetBundle __gen_ret = (UnityEngine.AssetBundle)translator_.GetObject(L, errFunc + 1, typeof(UnityEngine.AssetBundle));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Hash128 is a value type, so the result is read with the translator's Get overload that
        /// writes into an out variable, instead of GetObject plus a cast.
        /// </summary>
        public UnityEngine.Hash128 __Gen_Delegate_Imp127(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Declaration and read share one line; the out argument definitely assigns __gen_ret
            // before it is returned.
            UnityEngine.Hash128 __gen_ret;translator_.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Passes a log type enum through the typed Push overload plus one object, and expects no
        /// result.
        /// </summary>
        public void __Gen_Delegate_Imp128(SoccerVR.AssetSetting.LogType p0, object p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.Push(L, p0);
            translator_.PushAny(L, p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Takes four arguments, the first an AssetType enum pushed with Push and the rest pushed
        /// with PushAny; the single result is converted into AssetInfo through the out-based Get.
        /// </summary>
        public SoccerVR.AssetInfo __Gen_Delegate_Imp129(SoccerVR.AssetType p0, object p1, object p2, object p3)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.Push(L, p0);
            translator_.PushAny(L, p1);
            translator_.PushAny(L, p2);
            translator_.PushAny(L, p3);
            
            // Argument count 4 covers the enum and the three objects, in the order pushed.
            int __gen_error = LuaAPI.lua_pcall(L, 4, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SoccerVR.AssetInfo __gen_ret;translator_.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Pushes an AssetInfo with the typed Push overload and returns the first Lua result as a
        /// string.
        /// </summary>
        public System.String __Gen_Delegate_Imp130(SoccerVR.AssetInfo p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.Push(L, p0);
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // lua_tostring reads the raw Lua value at errFunc + 1 without going through the
            // translator; in the Lua C API a number in that slot is converted to its string form.
            string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Like the SpawnPool out variant, but the second Lua result is read as a string into p2
        /// and the first as the boolean return.
        /// </summary>
        public bool __Gen_Delegate_Imp131(object p0, object p1, out System.String p2)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            translator_.PushAny(L, p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 2, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Slot errFunc + 2 holds the second result because 2 results were requested in the
            // call above.
            p2 = LuaAPI.lua_tostring(L, errFunc + 2);
            bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Two objects in, one string out, read directly from the stack with lua_tostring.
        /// </summary>
        public System.String __Gen_Delegate_Imp132(object p0, object p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            translator_.PushAny(L, p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            string __gen_ret = LuaAPI.lua_tostring(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Converts the single result to the AssetType enum with the out-based Get overload rather
        /// than a cast.
        /// </summary>
        public SoccerVR.AssetType __Gen_Delegate_Imp133(object p0, object p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            translator_.PushAny(L, p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SoccerVR.AssetType __gen_ret;translator_.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function with no arguments and converts its one result to the log mode
        /// enum.
        /// </summary>
        public SoccerVR.AssetSetting.LogMode __Gen_Delegate_Imp134()
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            
            // With zero arguments the function is the only value above the handler, so its result
            // again sits at errFunc + 1.
            int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SoccerVR.AssetSetting.LogMode __gen_ret;translator_.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Sends one log mode value to Lua through the typed Push overload and expects nothing
        /// back.
        /// </summary>
        public void __Gen_Delegate_Imp135(SoccerVR.AssetSetting.LogMode p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.Push(L, p0);
            
            // One argument and zero results, so after the call the stack holds just the handler.
            int __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// One object argument; the result is converted to UIManager via GetObject and a cast.
        /// </summary>
        public SoccerVR.UIManager __Gen_Delegate_Imp136(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SoccerVR.UIManager __gen_ret = (SoccerVR.UIManager)translator_.GetObject(L, errFunc + 1, typeof(SoccerVR.UIManager));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// One object argument with the result converted to GameObject; unlike the
        /// position-and-rotation variant, it passes no vectors.
        /// </summary>
        public UnityEngine.GameObject __Gen_Delegate_Imp137(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.GameObject __gen_ret = (UnityEngine.GameObject)translator_.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Single-argument form returning SceneConfig; a two-argument form further down uses the
        /// same result handling.
        /// </summary>
        public SoccerVR.SceneConfig __Gen_Delegate_Imp138(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SoccerVR.SceneConfig __gen_ret = (SoccerVR.SceneConfig)translator_.GetObject(L, errFunc + 1, typeof(SoccerVR.SceneConfig));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Returns a message dispatcher typed over System.Object, converted from the single Lua
        /// result through GetObject.
        /// </summary>
        public SoccerVR.MsgDispather<System.Object> __Gen_Delegate_Imp139(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SoccerVR.MsgDispather<System.Object> __gen_ret = (SoccerVR.MsgDispather<System.Object>)translator_.GetObject(L, errFunc + 1, typeof(SoccerVR.MsgDispather<System.Object>));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Vector2 is a value-type result, read with the out-based Get overload.
        /// </summary>
        public UnityEngine.Vector2 __Gen_Delegate_Imp140(object p0, object p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            translator_.PushAny(L, p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Vector2 __gen_ret;translator_.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Same shape as the Vector2 variant, reading a Vector3 instead.
        /// </summary>
        public UnityEngine.Vector3 __Gen_Delegate_Imp141(object p0, object p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            translator_.PushAny(L, p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Vector3 __gen_ret;translator_.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Two object arguments and a float result read straight from the stack.
        /// </summary>
        public System.Single __Gen_Delegate_Imp142(object p0, object p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            translator_.PushAny(L, p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // lua_tonumber yields a double that is narrowed to float here, so very large values
            // become infinity and others lose precision; in the Lua C API a non-numeric result
            // reads as 0.
            float __gen_ret = (float)LuaAPI.lua_tonumber(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Two object arguments, with the result converted to UIConfig through GetObject.
        /// </summary>
        public SoccerVR.UIConfig __Gen_Delegate_Imp143(object p0, object p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            translator_.PushAny(L, p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SoccerVR.UIConfig __gen_ret = (SoccerVR.UIConfig)translator_.GetObject(L, errFunc + 1, typeof(SoccerVR.UIConfig));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Asks the translator for a string array directly as the target type and casts the
        /// returned object to it.
        /// </summary>
        public System.String[] __Gen_Delegate_Imp144(object p0)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.String[] __gen_ret = (System.String[])translator_.GetObject(L, errFunc + 1, typeof(System.String[]));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// A no-argument call that returns the IScene interface through GetObject.
        /// </summary>
        public SoccerVR.IScene __Gen_Delegate_Imp145()
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            
            int __gen_error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SoccerVR.IScene __gen_ret = (SoccerVR.IScene)translator_.GetObject(L, errFunc + 1, typeof(SoccerVR.IScene));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Four object arguments, each pushed with PushAny; the result is converted to a
        /// non-generic IEnumerator.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp146(object p0, object p1, object p2, object p3)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            translator_.PushAny(L, p1);
            translator_.PushAny(L, p2);
            translator_.PushAny(L, p3);
            
            int __gen_error = LuaAPI.lua_pcall(L, 4, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator_.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Two-argument SceneConfig variant, differing from the earlier one only by the extra
        /// object argument.
        /// </summary>
        public SoccerVR.SceneConfig __Gen_Delegate_Imp147(object p0, object p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            translator_.PushAny(L, p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SoccerVR.SceneConfig __gen_ret = (SoccerVR.SceneConfig)translator_.GetObject(L, errFunc + 1, typeof(SoccerVR.SceneConfig));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Passes two ints and returns a Texture2D.
        /// </summary>
        public UnityEngine.Texture2D __Gen_Delegate_Imp148(System.Int32 p0, System.Int32 p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            // Int32 arguments bypass the translator and are pushed as Lua integers directly on the
            // raw state.
            LuaAPI.xlua_pushinteger(L, p0);
            LuaAPI.xlua_pushinteger(L, p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Texture2D __gen_ret = (UnityEngine.Texture2D)translator_.GetObject(L, errFunc + 1, typeof(UnityEngine.Texture2D));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Same result conversion as the integer variant, but both arguments are objects pushed
        /// through PushAny.
        /// </summary>
        public UnityEngine.Texture2D __Gen_Delegate_Imp149(object p0, object p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            translator_.PushAny(L, p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Texture2D __gen_ret = (UnityEngine.Texture2D)translator_.GetObject(L, errFunc + 1, typeof(UnityEngine.Texture2D));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Two object arguments, with the result converted to the base Texture type rather than
        /// Texture2D.
        /// </summary>
        public UnityEngine.Texture __Gen_Delegate_Imp150(object p0, object p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            translator_.PushAny(L, p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Texture __gen_ret = (UnityEngine.Texture)translator_.GetObject(L, errFunc + 1, typeof(UnityEngine.Texture));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Two object arguments, with the result converted to TextureInfo through GetObject and a
        /// cast.
        /// </summary>
        public SoccerVR.TextureInfo __Gen_Delegate_Imp151(object p0, object p1)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            translator_.PushAny(L, p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SoccerVR.TextureInfo __gen_ret = (SoccerVR.TextureInfo)translator_.GetObject(L, errFunc + 1, typeof(SoccerVR.TextureInfo));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Five arguments, three objects followed by two ints, and no result.
        /// </summary>
        public void __Gen_Delegate_Imp152(object p0, object p1, object p2, System.Int32 p3, System.Int32 p4)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            translator_.PushAny(L, p1);
            translator_.PushAny(L, p2);
            LuaAPI.xlua_pushinteger(L, p3);
            LuaAPI.xlua_pushinteger(L, p4);
            
            // The count 5 must equal the three PushAny calls plus the two integer pushes; a
            // mismatch would make lua_pcall treat an argument as the function.
            int __gen_error = LuaAPI.lua_pcall(L, 5, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Same as the five-argument void variant minus the last integer, so it has 4 arguments and
        /// no result.
        /// </summary>
        public void __Gen_Delegate_Imp153(object p0, object p1, object p2, System.Int32 p3)
        {
            RealStatePtr L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            ObjectTranslator translator_ = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator_.PushAny(L, p0);
            translator_.PushAny(L, p1);
            translator_.PushAny(L, p2);
            LuaAPI.xlua_pushinteger(L, p3);
            
            int __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
            if (__gen_error != 0)
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // Even with no result, the handler pushed at the start is still on the stack and is
            // removed here.
            LuaAPI.lua_settop(L, errFunc - 1);
        }
    }
}
