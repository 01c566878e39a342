/*
 * Lets C# code call one Lua function through a fixed C# signature. Each __Gen_Delegate_Imp method
 * pushes the error handler, the Lua function stored under luaReference and its arguments onto the
 * shared stack of luaEnv.rawL, then runs it with lua_pcall. It converts any results back to C# and
 * cuts the stack back to its height on entry. The methods differ only in how each argument is
 * pushed and how the result is read; the order of stack steps is the same in every one. A Lua
 * error becomes a C# exception through luaEnv.ThrowExceptionFromError before any result is read.
 */
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Calls the wrapped Lua function with one argument of any type and returns its single
        /// result as a long. The other methods in this class repeat this sequence with other
        /// argument and result conversions.
        /// </summary>
        public long __Gen_Delegate_Imp232(object _p0)
        {
            // rawL is the native Lua state, and every push, call and read below works on its one
            // stack. The absolute indexes used later only hold if the steps run in exactly this
            // order.
            var L = luaEnv.rawL;
            // Pushes the handler found under errorFuncRef. The code treats the returned value as
            // that handler's stack slot and counts every later index from it. Example: with 3
            // values already on the stack, errFunc is 4, the function goes to 5 and the argument
            // to 6.
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            // Pushes the Lua function this bridge wraps, fetched from the registry by
            // luaReference. It must sit directly above the handler, so the first result later
            // appears at errFunc + 1.
            LuaAPI.lua_getref(L, luaReference);
            // PushAny picks the Lua form from the runtime type of _p0, which is why the parameter
            // can be typed object.
            translator.PushAny(L, _p0);
            
            // Asks for 1 argument and exactly 1 result, with the handler slot as message handler.
            // Lua removes the function and argument and pads missing results with nil, so the
            // result takes the function's old slot: 5 in the example above.
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            // The error path is given errFunc - 1, the stack height before this call began. When
            // it throws, the settop below is never reached.
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The result must be read before settop. Afterwards its slot would lie above the stack
            // top.
            long __gen_ret = LuaAPI.lua_toint64(L, errFunc + 1);
            // Drops the handler and the result, so the stack returns to its height on entry (3 in
            // the example). Without this, every call would leave two values behind.
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Same sequence as __Gen_Delegate_Imp232, with the one result converted to
        /// SoccerVR.FootballCameraSlot.
        /// </summary>
        public SoccerVR.FootballCameraSlot __Gen_Delegate_Imp233(object _p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // GetObject receives the target type so it can convert the Lua value at errFunc + 1.
            // The cast then gives the returned object its static type.
            SoccerVR.FootballCameraSlot __gen_ret = (SoccerVR.FootballCameraSlot)translator.GetObject(L, errFunc + 1, typeof(SoccerVR.FootballCameraSlot));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// One argument of any type, one result converted through GetObject to
        /// SoccerVR.FootballPlayer.
        /// </summary>
        public SoccerVR.FootballPlayer __Gen_Delegate_Imp234(object _p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SoccerVR.FootballPlayer __gen_ret = (SoccerVR.FootballPlayer)translator.GetObject(L, errFunc + 1, typeof(SoccerVR.FootballPlayer));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// One argument of any type, one result converted through GetObject to
        /// SoccerVR.FootballDirector.
        /// </summary>
        public SoccerVR.FootballDirector __Gen_Delegate_Imp235(object _p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SoccerVR.FootballDirector __gen_ret = (SoccerVR.FootballDirector)translator.GetObject(L, errFunc + 1, typeof(SoccerVR.FootballDirector));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// One argument of any type, one result converted through GetObject to
        /// SoccerVR.CameraSlotTransition.
        /// </summary>
        public SoccerVR.CameraSlotTransition __Gen_Delegate_Imp236(object _p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SoccerVR.CameraSlotTransition __gen_ret = (SoccerVR.CameraSlotTransition)translator.GetObject(L, errFunc + 1, typeof(SoccerVR.CameraSlotTransition));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Calls the Lua function only for its effects. Zero results are requested, so after a
        /// successful call only the handler sits above the caller's values.
        /// </summary>
        public void __Gen_Delegate_Imp237(object _p0, SoccerVR.LivingStatus _p1)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            // The enum goes through the translator's Push overload for its type, not through
            // PushAny, so it arrives in the form that overload chooses.
            translator.Push(L, _p1);
            
            // 2 arguments and 0 results: nothing is read back, and the settop below only removes
            // the handler.
            int __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// One argument of any type; the Lua result is converted by GetObject to
        /// SoccerVR.ArchLineEventHandler before the stack is restored.
        /// </summary>
        public SoccerVR.ArchLineEventHandler __Gen_Delegate_Imp238(object _p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            SoccerVR.ArchLineEventHandler __gen_ret = (SoccerVR.ArchLineEventHandler)translator.GetObject(L, errFunc + 1, typeof(SoccerVR.ArchLineEventHandler));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Maps the C# ref string onto Lua's multiple returns. The current string goes in as the
        /// second argument, and the Lua function is expected to return the boolean result followed
        /// by the new string value.
        /// </summary>
        public bool __Gen_Delegate_Imp239(object _p0, ref string _p1)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            LuaAPI.lua_pushstring(L, _p1);
            
            // Two results are requested, so the boolean lands at errFunc + 1 and the string at
            // errFunc + 2. Any result the Lua function does not return is filled with nil.
            int __gen_error = LuaAPI.lua_pcall(L, 2, 2, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The ref parameter is written only after a successful call, because the error path
            // throws first. With errFunc 4, the string is read from 6 and the boolean from 5.
            _p1 = LuaAPI.lua_tostring(L, errFunc + 2);
            
            // lua_toboolean follows Lua truth rules: only nil and false give false, while any
            // number, including 0, gives true.
            bool __gen_ret = LuaAPI.lua_toboolean(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// One argument of any type; one result converted through GetObject to
        /// UnityEngine.UI.RawImage.
        /// </summary>
        public UnityEngine.UI.RawImage __Gen_Delegate_Imp240(object _p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.UI.RawImage __gen_ret = (UnityEngine.UI.RawImage)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.UI.RawImage));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// One argument of any type; one result converted through GetObject to
        /// UnityEngine.UI.ScrollRect.
        /// </summary>
        public UnityEngine.UI.ScrollRect __Gen_Delegate_Imp241(object _p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.UI.ScrollRect __gen_ret = (UnityEngine.UI.ScrollRect)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.UI.ScrollRect));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Returns an enum. Value results use the translator's out-parameter Get overloads instead
        /// of GetObject and a cast.
        /// </summary>
        public SoccerVR.BlendColor.BlendMode __Gen_Delegate_Imp242(object _p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The declaration and the Get call share one line. The BlendMode overload fills the
            // variable from the slot at errFunc + 1.
            SoccerVR.BlendColor.BlendMode __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Passes an object and a BlendMode and requests no result. The enum uses its typed Push
        /// overload, as in __Gen_Delegate_Imp237.
        /// </summary>
        public void __Gen_Delegate_Imp243(object _p0, SoccerVR.BlendColor.BlendMode _p1)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            translator.Push(L, _p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Returns a UnityEngine.Color, read by value through the Color overload of translator.Get
        /// rather than through GetObject.
        /// </summary>
        public UnityEngine.Color __Gen_Delegate_Imp244(object _p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Color __gen_ret;
            // Reads the Color before settop removes the result slot.
            translator.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Passes an object and a Color and expects nothing back.
        /// </summary>
        public void __Gen_Delegate_Imp245(object _p0, UnityEngine.Color _p1)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            // Color has its own push method on the translator, used here instead of PushAny.
            translator.PushUnityEngineColor(L, _p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Returns the Lua result as a float.
        /// </summary>
        public float __Gen_Delegate_Imp246(object _p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // lua_tonumber yields a double, which this cast narrows to float, so precision is
            // lost. For example, 0.1 comes back as the nearest float, not the exact double.
            float __gen_ret = (float)LuaAPI.lua_tonumber(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Passes an object and a long and reads the result as a System.TimeSpan through the
        /// translator's out overload.
        /// </summary>
        public System.TimeSpan __Gen_Delegate_Imp247(object _p0, long _p1)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            // lua_pushint64 keeps all 64 bits of the long, with no detour through a double.
            LuaAPI.lua_pushint64(L, _p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.TimeSpan __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Same argument handling as __Gen_Delegate_Imp247, but the single result is read as a
        /// System.DateTime.
        /// </summary>
        public System.DateTime __Gen_Delegate_Imp248(object _p0, long _p1)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            LuaAPI.lua_pushint64(L, _p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // The declaration and the Get call share one line. The value comes from errFunc + 1
            // before the stack is cut back.
            System.DateTime __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Five arguments are pushed in parameter order, which fixes the order the Lua function
        /// receives them in. The result is converted to UnityEngine.WaitUntil.
        /// </summary>
        public UnityEngine.WaitUntil __Gen_Delegate_Imp249(object _p0, object _p1, object _p2, float _p3, object _p4)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            translator.PushAny(L, _p1);
            translator.PushAny(L, _p2);
            // The float widens to a Lua number on the way in; only results narrowed back to float
            // lose precision.
            LuaAPI.lua_pushnumber(L, _p3);
            translator.PushAny(L, _p4);
            
            // 5 arguments, 1 result. With errFunc 4, the arguments occupy slots 6 to 10 and the
            // result lands at 5.
            int __gen_error = LuaAPI.lua_pcall(L, 5, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.WaitUntil __gen_ret = (UnityEngine.WaitUntil)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.WaitUntil));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Two arguments of any type and two Vector3 values go in, and one GameObject comes back
        /// through GetObject.
        /// </summary>
        public UnityEngine.GameObject __Gen_Delegate_Imp250(object _p0, object _p1, UnityEngine.Vector3 _p2, UnityEngine.Vector3 _p3)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            translator.PushAny(L, _p1);
            // Vector3 values use the translator's dedicated push method rather than PushAny.
            translator.PushUnityEngineVector3(L, _p2);
            translator.PushUnityEngineVector3(L, _p3);
            
            int __gen_error = LuaAPI.lua_pcall(L, 4, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.GameObject __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Passes two objects and two floats and requests no result, so nothing is read before the
        /// handler is popped.
        /// </summary>
        public void __Gen_Delegate_Imp251(object _p0, object _p1, float _p2, float _p3)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            translator.PushAny(L, _p1);
            LuaAPI.lua_pushnumber(L, _p2);
            LuaAPI.lua_pushnumber(L, _p3);
            
            int __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Passes two objects and a char and returns the result as an int.
        /// </summary>
        public int __Gen_Delegate_Imp252(object _p0, object _p1, char _p2)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            translator.PushAny(L, _p1);
            // The char is widened to its integer code, so the Lua side receives a number, not a
            // one-character string: ',' arrives as 44.
            LuaAPI.xlua_pushinteger(L, _p2);
            
            int __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            // xlua_tointeger reads the Lua result at errFunc + 1 as an int.
            int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Three arguments of any type, one integer result read with xlua_tointeger.
        /// </summary>
        public int __Gen_Delegate_Imp253(object _p0, object _p1, object _p2)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            translator.PushAny(L, _p1);
            translator.PushAny(L, _p2);
            
            int __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Like __Gen_Delegate_Imp252, plus a System.StringSplitOptions value pushed through its
        /// typed Push overload as the fourth argument.
        /// </summary>
        public int __Gen_Delegate_Imp254(object _p0, object _p1, char _p2, System.StringSplitOptions _p3)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            translator.PushAny(L, _p1);
            LuaAPI.xlua_pushinteger(L, _p2);
            // The options enum uses the translator's Push overload for its type.
            translator.Push(L, _p3);
            
            int __gen_error = LuaAPI.lua_pcall(L, 4, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Like __Gen_Delegate_Imp253, plus a StringSplitOptions fourth argument, with 4 arguments
        /// and 1 integer result.
        /// </summary>
        public int __Gen_Delegate_Imp255(object _p0, object _p1, object _p2, System.StringSplitOptions _p3)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            translator.PushAny(L, _p1);
            translator.PushAny(L, _p2);
            translator.Push(L, _p3);
            
            int __gen_error = LuaAPI.lua_pcall(L, 4, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            int __gen_ret = LuaAPI.xlua_tointeger(L, errFunc + 1);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Only a float is pushed, so the translator is never fetched. Primitive numbers need only
        /// lua_pushnumber.
        /// </summary>
        public void __Gen_Delegate_Imp256(float _p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            LuaAPI.lua_getref(L, luaReference);
            LuaAPI.lua_pushnumber(L, _p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 0, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Two objects and a float go in. The result is converted through GetObject to
        /// System.Threading.Thread.
        /// </summary>
        public System.Threading.Thread __Gen_Delegate_Imp257(object _p0, object _p1, float _p2)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            translator.PushAny(L, _p1);
            LuaAPI.lua_pushnumber(L, _p2);
            
            int __gen_error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Threading.Thread __gen_ret = (System.Threading.Thread)translator.GetObject(L, errFunc + 1, typeof(System.Threading.Thread));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Same result conversion as __Gen_Delegate_Imp257, but without the float argument: 2
        /// arguments and 1 result.
        /// </summary>
        public System.Threading.Thread __Gen_Delegate_Imp258(object _p0, object _p1)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            translator.PushAny(L, _p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            System.Threading.Thread __gen_ret = (System.Threading.Thread)translator.GetObject(L, errFunc + 1, typeof(System.Threading.Thread));
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Passes an object and two floats and requests no result.
        /// </summary>
        public void __Gen_Delegate_Imp259(object _p0, float _p1, float _p2)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            LuaAPI.lua_pushnumber(L, _p1);
            LuaAPI.lua_pushnumber(L, _p2);
            
            int __gen_error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Passes an object and three floats and requests no result. The pcall argument count of 4
        /// must match the pushes above.
        /// </summary>
        public void __Gen_Delegate_Imp260(object _p0, float _p1, float _p2, float _p3)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            LuaAPI.lua_pushnumber(L, _p1);
            LuaAPI.lua_pushnumber(L, _p2);
            LuaAPI.lua_pushnumber(L, _p3);
            
            int __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Passes an object, an AnchorPresets enum and two ints, and requests no result.
        /// </summary>
        public void __Gen_Delegate_Imp261(object _p0, SoccerVR.AnchorPresets _p1, int _p2, int _p3)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            // The enum uses its typed Push overload, while the ints below go through
            // xlua_pushinteger.
            translator.Push(L, _p1);
            LuaAPI.xlua_pushinteger(L, _p2);
            LuaAPI.xlua_pushinteger(L, _p3);
            
            int __gen_error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Passes an object and a PivotPresets enum and requests no result.
        /// </summary>
        public void __Gen_Delegate_Imp262(object _p0, SoccerVR.PivotPresets _p1)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushAny(L, _p0);
            translator.Push(L, _p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            LuaAPI.lua_settop(L, errFunc - 1);
        }
        
        /// <summary>
        /// Takes a Vector2 and a float and returns a Vector3 read by value with translator.Get.
        /// </summary>
        public UnityEngine.Vector3 __Gen_Delegate_Imp263(UnityEngine.Vector2 _p0, float _p1)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            // Vector2 has its own push method on the translator; the float then follows as a plain
            // Lua number.
            translator.PushUnityEngineVector2(L, _p0);
            LuaAPI.lua_pushnumber(L, _p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Vector3 __gen_ret;
            translator.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// One Vector2 in, one Vector3 out, read by value before the stack is restored.
        /// </summary>
        public UnityEngine.Vector3 __Gen_Delegate_Imp264(UnityEngine.Vector2 _p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushUnityEngineVector2(L, _p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Vector3 __gen_ret;
            translator.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// One Vector3 in, one Vector2 out, read through the Vector2 overload of translator.Get.
        /// </summary>
        public UnityEngine.Vector2 __Gen_Delegate_Imp265(UnityEngine.Vector3 _p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushUnityEngineVector3(L, _p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Vector2 __gen_ret;
            translator.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// One Vector2 in and one Vector2 out; the input value itself is not changed by the call.
        /// </summary>
        public UnityEngine.Vector2 __Gen_Delegate_Imp266(UnityEngine.Vector2 _p0)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushUnityEngineVector2(L, _p0);
            
            int __gen_error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Vector2 __gen_ret;
            translator.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Two Vector2 values in, pushed in parameter order, and one Vector2 out from errFunc + 1.
        /// </summary>
        public UnityEngine.Vector2 __Gen_Delegate_Imp267(UnityEngine.Vector2 _p0, UnityEngine.Vector2 _p1)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushUnityEngineVector2(L, _p0);
            translator.PushUnityEngineVector2(L, _p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Vector2 __gen_ret;
            translator.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Two Vector3 values in and one Vector3 out, read through translator.Get before settop.
        /// </summary>
        public UnityEngine.Vector3 __Gen_Delegate_Imp268(UnityEngine.Vector3 _p0, UnityEngine.Vector3 _p1)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushUnityEngineVector3(L, _p0);
            translator.PushUnityEngineVector3(L, _p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Vector3 __gen_ret;
            translator.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
        /// <summary>
        /// Two Vector4 values in, each pushed with the dedicated Vector4 method, and one Vector4
        /// read back by value.
        /// </summary>
        public UnityEngine.Vector4 __Gen_Delegate_Imp269(UnityEngine.Vector4 _p0, UnityEngine.Vector4 _p1)
        {
            var L = luaEnv.rawL;
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            var translator = luaEnv.translator;
            LuaAPI.lua_getref(L, luaReference);
            translator.PushUnityEngineVector4(L, _p0);
            translator.PushUnityEngineVector4(L, _p1);
            
            int __gen_error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
            if (__gen_error != 0) 
                luaEnv.ThrowExceptionFromError(errFunc - 1);
            UnityEngine.Vector4 __gen_ret;
            translator.Get(L, errFunc + 1, out __gen_ret);
            LuaAPI.lua_settop(L, errFunc - 1);
            return __gen_ret;
        }
        
    }
}
