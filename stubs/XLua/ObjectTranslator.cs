// Stand-in for xLua's ObjectTranslator (xLua runtime stand-in, not xLua): moves values between C#
// and the Lua stack of one LuaEnv. Plain values become Lua values; any other C# object becomes a
// userdata that holds a slot number of this translator, with the metatable of its type (the one a
// wrapper registered through Utils, or a plain one). A reference-type object always comes back as
// the same userdata while Lua holds it. Lua tables convert to arrays, lists, dictionaries,
// enumerators and to classes or structs with public fields or properties of the keys' names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using KeraLua;

namespace XLua
{
    public class ObjectTranslator
    {
        const string ObjectMark = "__csobj";

        public readonly LuaEnv luaEnv;

        readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        readonly Dictionary<object, int> reverse = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<Type, int> typeMetatables = new Dictionary<Type, int>();
        readonly HashSet<Type> registeredTypes = new HashSet<Type>();
        // Delegates that Lua holds as C functions must stay alive as long as the state.
        readonly List<LuaFunction> functions = new List<LuaFunction>();
        readonly LuaFunction collect;
        readonly LuaFunction toString;
        readonly int cacheRef;
        int nextSlot = 1;

        public ObjectTranslator(LuaEnv luaEnv, IntPtr L)
        {
            this.luaEnv = luaEnv;
            collect = Collect;
            toString = ObjectToString;
            KeraLua.Lua lua = KeraLua.Lua.FromIntPtr(L);
            // slot -> userdata, weak-valued: an object's userdata is reused while Lua still holds it.
            lua.NewTable();
            lua.NewTable();
            lua.PushString("__mode");
            lua.PushString("v");
            lua.RawSet(-3);
            lua.SetMetaTable(-2);
            cacheRef = lua.Ref(LuaRegistry.Index);
        }

        /// <summary>
        /// How many C# objects Lua holds now.
        /// </summary>
        public int ObjectCount
        {
            get { return objects.Count; }
        }

        public void Push<T>(IntPtr L, T o)
        {
            PushAny(L, o);
        }

        /// <summary>
        /// null as nil; bool; integral numbers (and char) as integers; float, double and decimal as
        /// numbers; strings; byte[] as a Lua string of those bytes; IntPtr as light userdata; a
        /// lua_CSFunction as a function; anything else (enums and structs included) as a userdata.
        /// </summary>
        public void PushAny(IntPtr L, object o)
        {
            KeraLua.Lua lua = KeraLua.Lua.FromIntPtr(L);
            switch (o)
            {
                case null: lua.PushNil(); return;
                case bool b: lua.PushBoolean(b); return;
                case string s: lua.PushString(s); return;
                case sbyte n: lua.PushInteger(n); return;
                case byte n: lua.PushInteger(n); return;
                case short n: lua.PushInteger(n); return;
                case ushort n: lua.PushInteger(n); return;
                case int n: lua.PushInteger(n); return;
                case uint n: lua.PushInteger(n); return;
                case long n: lua.PushInteger(n); return;
                case ulong n: lua.PushInteger(unchecked((long)n)); return;
                case char c: lua.PushInteger(c); return;
                case float f: lua.PushNumber(f); return;
                case double d: lua.PushNumber(d); return;
                case decimal m: lua.PushNumber((double)m); return;
                case byte[] bytes: lua.PushBuffer(bytes); return;
                case IntPtr p: lua.PushLightUserData(p); return;
                case LuaDLL.lua_CSFunction f: PushCSFunction(L, f); return;
            }
            PushObject(lua, o);
        }

        public void PushUnityEngineVector2(IntPtr L, UnityEngine.Vector2 v)
        {
            PushObject(KeraLua.Lua.FromIntPtr(L), v);
        }

        public void PushUnityEngineVector3(IntPtr L, UnityEngine.Vector3 v)
        {
            PushObject(KeraLua.Lua.FromIntPtr(L), v);
        }

        public void PushUnityEngineVector4(IntPtr L, UnityEngine.Vector4 v)
        {
            PushObject(KeraLua.Lua.FromIntPtr(L), v);
        }

        public void PushUnityEngineQuaternion(IntPtr L, UnityEngine.Quaternion q)
        {
            PushObject(KeraLua.Lua.FromIntPtr(L), q);
        }

        public void PushUnityEngineColor(IntPtr L, UnityEngine.Color c)
        {
            PushObject(KeraLua.Lua.FromIntPtr(L), c);
        }

        /// <summary>
        /// The value at index as type T; default(T) when it is nil or does not convert.
        /// </summary>
        public void Get<T>(IntPtr L, int index, out T v)
        {
            object o = GetObject(L, index, typeof(T));
            v = o is T t ? t : default(T);
        }

        /// <summary>
        /// The value at index as type (object: its natural C# form); null when it is nil or does not
        /// convert to type.
        /// </summary>
        public object GetObject(IntPtr L, int index, Type type)
        {
            KeraLua.Lua lua = KeraLua.Lua.FromIntPtr(L);
            return ToClr(lua, lua.AbsIndex(index), type);
        }

        /// <summary>
        /// Pushes f as a Lua function. A C# exception that escapes f, and a luaL_error result, become
        /// a Lua error in the calling script.
        /// </summary>
        internal void PushCSFunction(IntPtr L, LuaDLL.lua_CSFunction f)
        {
            KeraLua.Lua lua = KeraLua.Lua.FromIntPtr(L);
            LuaFunction raw = state =>
            {
                try
                {
                    return f(state);
                }
                catch (Exception e)
                {
                    return LuaDLL.Lua.luaL_error(state, "c# exception:" + e);
                }
            };
            functions.Add(raw);
            lua.RawGetInteger(LuaRegistry.Index, luaEnv.wrapRef);
            lua.PushCFunction(raw);
            CallHelper(lua, 1);
        }

        // Calls the runtime helper below its nArgs arguments and leaves its one result.
        internal static void CallHelper(KeraLua.Lua lua, int nArgs)
        {
            if (lua.PCall(nArgs, 1, 0) != LuaStatus.OK)
            {
                string message = lua.ToString(-1, false);
                lua.Pop(1);
                throw new LuaException(message);
            }
        }

        // Pushes the metatable of type's objects, made on first use. A type that no wrapper
        // registered looks its members up like its nearest registered base type.
        internal void PushTypeMetatable(KeraLua.Lua lua, Type type)
        {
            int reference;
            if (typeMetatables.TryGetValue(type, out reference))
            {
                lua.RawGetInteger(LuaRegistry.Index, reference);
                return;
            }
            lua.NewTable();
            SetField(lua, ObjectMark, () => lua.PushBoolean(true));
            SetField(lua, "__name", () => lua.PushString(type.FullName));
            SetField(lua, "__gc", () => lua.PushCFunction(collect));
            SetField(lua, "__tostring", () => lua.PushCFunction(toString));
            for (Type baseType = type.BaseType; baseType != null; baseType = baseType.BaseType)
            {
                if (registeredTypes.Contains(baseType))
                {
                    PushTypeMetatable(lua, baseType);
                    foreach (string name in new[] { "__index", "__newindex" })
                    {
                        lua.PushString(name);
                        lua.PushString(name);
                        lua.RawGet(-3);
                        lua.RawSet(-4);
                    }
                    lua.Pop(1);
                    break;
                }
            }
            lua.PushCopy(-1);
            typeMetatables[type] = lua.Ref(LuaRegistry.Index);
        }

        internal void MarkRegistered(Type type)
        {
            registeredTypes.Add(type);
        }

        internal bool IsRegistered(Type type)
        {
            return registeredTypes.Contains(type);
        }

        // Sets field name of the table on top to the value that push pushes.
        internal static void SetField(KeraLua.Lua lua, string name, Action push)
        {
            lua.PushString(name);
            push();
            lua.RawSet(-3);
        }

        void PushObject(KeraLua.Lua lua, object o)
        {
            bool byReference = !o.GetType().IsValueType;
            int slot;
            if (byReference && reverse.TryGetValue(o, out slot))
            {
                lua.RawGetInteger(LuaRegistry.Index, cacheRef);
                if (lua.RawGetInteger(-1, slot) == LuaType.UserData)
                {
                    lua.Remove(-2);
                    return;
                }
                // Its userdata is unreachable and waits for __gc, which frees only its own slot.
                lua.Pop(2);
            }
            slot = nextSlot++;
            objects[slot] = o;
            if (byReference)
            {
                reverse[o] = slot;
            }
            IntPtr block = lua.NewUserData(sizeof(int));
            Marshal.WriteInt32(block, slot);
            PushTypeMetatable(lua, o.GetType());
            lua.SetMetaTable(-2);
            if (byReference)
            {
                lua.RawGetInteger(LuaRegistry.Index, cacheRef);
                lua.PushCopy(-2);
                lua.RawSetInteger(-2, slot);
                lua.Pop(1);
            }
        }

        // The slot of the C# object userdata at index, or 0 for any other value.
        int SlotAt(KeraLua.Lua lua, int index)
        {
            if (lua.Type(index) != LuaType.UserData || !lua.GetMetaTable(index))
            {
                return 0;
            }
            lua.PushString(ObjectMark);
            bool ours = lua.RawGet(-2) == LuaType.Boolean;
            lua.Pop(2);
            return ours ? Marshal.ReadInt32(lua.ToUserData(index)) : 0;
        }

        static int Collect(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                KeraLua.Lua lua = KeraLua.Lua.FromIntPtr(L);
                int slot = Marshal.ReadInt32(lua.ToUserData(1));
                object o;
                if (translator.objects.TryGetValue(slot, out o))
                {
                    translator.objects.Remove(slot);
                    int current;
                    if (!o.GetType().IsValueType && translator.reverse.TryGetValue(o, out current) && current == slot)
                    {
                        translator.reverse.Remove(o);
                    }
                }
            }
            catch (Exception)
            {
                // A finalizer has nobody to report to; the slot stays taken.
            }
            return 0;
        }

        static int ObjectToString(IntPtr L)
        {
            KeraLua.Lua lua = KeraLua.Lua.FromIntPtr(L);
            string text;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                object o;
                translator.objects.TryGetValue(translator.SlotAt(lua, 1), out o);
                text = o != null ? o.ToString() : "null";
            }
            catch (Exception e)
            {
                text = "c# exception:" + e.Message;
            }
            lua.PushString(text ?? "");
            return 1;
        }

        object ToClr(KeraLua.Lua lua, int index, Type type)
        {
            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                type = underlying;
            }
            switch (lua.Type(index))
            {
                case LuaType.Boolean:
                    return type == typeof(bool) || type == typeof(object) ? (object)lua.ToBoolean(index) : null;
                case LuaType.Number:
                    return NumberToClr(lua, index, type);
                case LuaType.String:
                    if (type == typeof(string) || type == typeof(object))
                    {
                        return lua.ToString(index, false);
                    }
                    if (type == typeof(byte[]))
                    {
                        return lua.ToBuffer(index, false);
                    }
                    if (type.IsEnum)
                    {
                        object value;
                        return Enum.TryParse(type, lua.ToString(index, false), out value) ? value : null;
                    }
                    return null;
                case LuaType.LightUserData:
                    return type == typeof(IntPtr) || type == typeof(object) ? (object)lua.ToUserData(index) : null;
                case LuaType.UserData:
                    object o;
                    if (objects.TryGetValue(SlotAt(lua, index), out o) && type.IsInstanceOfType(o))
                    {
                        return o;
                    }
                    return null;
                case LuaType.Table:
                    return TableToClr(lua, index, type);
                default:
                    return null;
            }
        }

        static object NumberToClr(KeraLua.Lua lua, int index, Type type)
        {
            bool isInteger = lua.IsInteger(index);
            if (type == typeof(object))
            {
                return isInteger ? (object)lua.ToInteger(index) : lua.ToNumber(index);
            }
            if (type == typeof(string))
            {
                return LuaDLL.Lua.lua_tostring(lua.Handle, index);
            }
            long integer = isInteger ? lua.ToInteger(index) : unchecked((long)lua.ToNumber(index));
            if (type.IsEnum)
            {
                return Enum.ToObject(type, integer);
            }
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Single: return (float)lua.ToNumber(index);
                case TypeCode.Double: return lua.ToNumber(index);
                case TypeCode.Decimal: return (decimal)lua.ToNumber(index);
                case TypeCode.Char: return unchecked((char)integer);
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    return Convert.ChangeType(integer, type, CultureInfo.InvariantCulture);
                default:
                    return null;
            }
        }

        object TableToClr(KeraLua.Lua lua, int index, Type type)
        {
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                IList items = Sequence(lua, index, element);
                Array array = Array.CreateInstance(element, items.Count);
                items.CopyTo(array, 0);
                return array;
            }
            if (type == typeof(IEnumerator))
            {
                return Sequence(lua, index, typeof(object)).GetEnumerator();
            }
            if (type.IsGenericType)
            {
                Type definition = type.GetGenericTypeDefinition();
                Type[] args = type.GetGenericArguments();
                if (definition == typeof(IEnumerator<>))
                {
                    object items = TableToClr(lua, index, typeof(IEnumerable<>).MakeGenericType(args));
                    return items == null ? null : ((IEnumerable)items).GetEnumerator();
                }
                if (definition == typeof(Dictionary<,>) || definition == typeof(IDictionary<,>) || definition == typeof(IReadOnlyDictionary<,>))
                {
                    return Pairs(lua, index, args[0], args[1]);
                }
                if (definition == typeof(List<>) || definition == typeof(IList<>) || definition == typeof(ICollection<>) || definition == typeof(IEnumerable<>) || definition == typeof(IReadOnlyList<>) || definition == typeof(IReadOnlyCollection<>))
                {
                    Type element = args[0];
                    if (element.IsGenericType && element.GetGenericTypeDefinition() == typeof(KeyValuePair<,>))
                    {
                        Type[] kv = element.GetGenericArguments();
                        IEnumerable pairs = (IEnumerable)Pairs(lua, index, kv[0], kv[1]);
                        if (type.IsInstanceOfType(pairs))
                        {
                            return pairs;
                        }
                        IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                        foreach (object pair in pairs)
                        {
                            list.Add(pair);
                        }
                        return list;
                    }
                    return Sequence(lua, index, element);
                }
            }
            if (type == typeof(IList) || type == typeof(ICollection) || type == typeof(IEnumerable))
            {
                return Sequence(lua, index, typeof(object));
            }
            if (type == typeof(object) || type.IsInterface || type.IsAbstract || type.IsPrimitive || type == typeof(string))
            {
                return null;
            }
            if (!type.IsValueType && type.GetConstructor(Type.EmptyTypes) == null)
            {
                return null;
            }
            return Fill(lua, index, type);
        }

        // Items 1..#t of the table at index, as a List<element>; an item that does not convert is
        // element's default.
        IList Sequence(KeraLua.Lua lua, int index, Type element)
        {
            IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
            int count = lua.RawLen(index);
            for (int i = 1; i <= count; i++)
            {
                lua.RawGetInteger(index, i);
                list.Add(ToClr(lua, lua.GetTop(), element) ?? Default(element));
                lua.Pop(1);
            }
            return list;
        }

        // The table at index as a Dictionary<key, value>; entries whose key does not convert are
        // left out.
        object Pairs(KeraLua.Lua lua, int index, Type key, Type value)
        {
            IDictionary dictionary = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(key, value));
            lua.PushNil();
            while (lua.Next(index))
            {
                int top = lua.GetTop();
                object k = ToClr(lua, top - 1, key);
                if (k != null)
                {
                    dictionary[k] = ToClr(lua, top, value) ?? Default(value);
                }
                lua.Pop(1);
            }
            return dictionary;
        }

        // A new type whose public fields and writable properties are set from the table's string
        // keys of the same names.
        object Fill(KeraLua.Lua lua, int index, Type type)
        {
            object o = Activator.CreateInstance(type);
            lua.PushNil();
            while (lua.Next(index))
            {
                int top = lua.GetTop();
                if (lua.Type(top - 1) == LuaType.String)
                {
                    string name = lua.ToString(top - 1, false);
                    FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
                    PropertyInfo property = field == null ? type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance) : null;
                    if (field != null)
                    {
                        field.SetValue(o, ToClr(lua, top, field.FieldType) ?? Default(field.FieldType));
                    }
                    else if (property != null && property.CanWrite && property.GetIndexParameters().Length == 0)
                    {
                        property.SetValue(o, ToClr(lua, top, property.PropertyType) ?? Default(property.PropertyType));
                    }
                }
                lua.Pop(1);
            }
            return o;
        }

        static object Default(Type type)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }
}
