// Stand-in for the MonoPInvokeCallback marker that xLua's generated wrappers put on functions Lua
// calls back (xLua runtime stand-in, not xLua). On .NET it only records the delegate type.
using System;

namespace XLua
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public Type DelegateType { get; private set; }

        public MonoPInvokeCallbackAttribute(Type delegateType)
        {
            DelegateType = delegateType;
        }
    }
}
