// Stand-in for xLua's object translator and its pool: what crosses between C# and Lua. C# objects
// go to Lua as userdata that hold a number; the translator keeps the objects by that number, and one
// metatable reads and writes their members through the registered wraps (Utils), else by
// reflection. Lua values come back to C# as the types that the callers ask for; a Lua function
// becomes a delegate of the asked type.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using KeraLua;
using lua_CSFunction = XLua.LuaDLL.lua_CSFunction;
using Lua = KeraLua.Lua;

namespace XLua
{
    public class ObjectTranslatorPool
    {
        public static readonly ObjectTranslatorPool Instance = new ObjectTranslatorPool();

        private readonly List<ObjectTranslator> _translators = new List<ObjectTranslator>();

        internal void Add(ObjectTranslator translator) { _translators.Add(translator); }

        internal void Remove(ObjectTranslator translator) { _translators.Remove(translator); }

        /// <summary>The translator of the environment that this Lua state (or a thread of it) belongs to.</summary>
        public ObjectTranslator Find(IntPtr L)
        {
            return _translators.FirstOrDefault(t => t.Handle == L) ?? _translators.LastOrDefault();
        }
    }

    public class ObjectTranslator
    {
        // The mark that a callback's first result carries when it ends in an error.
        private static readonly IntPtr ErrorMark = new IntPtr(0x5EA1);

        private const string GuardScript =
            "local mark = ...\n" +
            "local function check(first, ...) if first == mark then error((...), 0) end return first, ... end\n" +
            "return function(f) return function(...) return check(f(...)) end end";

        private readonly Lua _state;
        private readonly Dictionary<int, object> _objects = new Dictionary<int, object>();
        private readonly List<KeraLua.LuaFunction> _callbacks = new List<KeraLua.LuaFunction>();
        private readonly Dictionary<string, int> _memberFunctions = new Dictionary<string, int>();
        private int _nextId = 1;
        private readonly int _guard;
        private readonly int _metatable;

        internal ObjectTranslator(Lua state)
        {
            _state = state;
            _state.LoadString(GuardScript, "guard");
            _state.PushLightUserData(ErrorMark);
            _state.Call(1, 1);
            _guard = _state.Ref(LuaRegistry.Index);

            _state.NewTable();
            SetField("__index", Index);
            SetField("__newindex", NewIndex);
            SetField("__gc", Collect);
            SetField("__tostring", L => { _state.PushString(FastGetCSObj(L, 1).ToString()); return 1; });
            _metatable = _state.Ref(LuaRegistry.Index);
        }

        internal IntPtr Handle { get { return _state.Handle; } }

        internal static int RaiseError(IntPtr L, string message)
        {
            var state = Lua.FromIntPtr(L);
            state.PushLightUserData(ErrorMark);
            state.PushString(message);
            return 2;
        }

        private void SetField(string name, lua_CSFunction function)
        {
            PushCSFunction(function);
            _state.SetField(-2, name);
        }

        /// <summary>
        /// Pushes a C# function as a Lua function. A C# exception, or an error mark that it returns,
        /// becomes a Lua error once the function has returned.
        /// </summary>
        internal void PushCSFunction(lua_CSFunction function)
        {
            KeraLua.LuaFunction callback = L =>
            {
                try
                {
                    return function(L);
                }
                catch (Exception e)
                {
                    return RaiseError(L, e.ToString());
                }
            };
            _callbacks.Add(callback);
            _state.RawGetInteger(LuaRegistry.Index, _guard);
            _state.PushCFunction(callback);
            _state.Call(1, 1);
        }

        public void Push(IntPtr L, object o)
        {
            var state = Lua.FromIntPtr(L);
            if (o == null) { state.PushNil(); return; }
            // TypeCode.UInt64 has no case here, so a ulong goes to Lua as object userdata; xLua
            // pushes it as a 64-bit integer.
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.Boolean: state.PushBoolean((bool)o); return;
                case TypeCode.String: state.PushString((string)o); return;
                case TypeCode.Char: state.PushString(o.ToString()); return;
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64:
                    if (!o.GetType().IsEnum) { state.PushInteger(Convert.ToInt64(o)); return; }
                    break;
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    state.PushNumber(Convert.ToDouble(o)); return;
            }
            var reference = o as LuaReference;
            if (reference != null)
            {
                state.RawGetInteger(LuaRegistry.Index, reference.Ref);
                return;
            }
            // Each call makes a new id and a new userdata, so pushing one object twice gives two
            // userdata that are not equal in Lua. xLua instead finds a reference object it already
            // holds and pushes the same userdata again.
            int id = _nextId++;
            _objects[id] = o;
            Marshal.WriteInt32(state.NewUserData(4), id);
            state.RawGetInteger(LuaRegistry.Index, _metatable);
            state.SetMetaTable(-2);
        }

        public object FastGetCSObj(IntPtr L, int index)
        {
            var state = Lua.FromIntPtr(L);
            if (state.Type(index) != LuaType.UserData) return null;
            object o;
            _objects.TryGetValue(Marshal.ReadInt32(state.ToUserData(index)), out o);
            return o;
        }

        public object GetObject(IntPtr L, int index, Type type)
        {
            var state = Lua.FromIntPtr(L);
            switch (state.Type(index))
            {
                case LuaType.Boolean:
                    return state.ToBoolean(index);
                case LuaType.Number:
                    if (type == typeof(object)) return state.IsInteger(index) ? (object)state.ToInteger(index) : state.ToNumber(index);
                    if (type.IsEnum) return Enum.ToObject(type, (long)state.ToNumber(index));
                    return Convert.ChangeType(state.ToNumber(index), Nullable.GetUnderlyingType(type) ?? type);
                case LuaType.String:
                    return state.ToString(index, false);
                case LuaType.UserData:
                    return FastGetCSObj(L, index);
                case LuaType.Function:
                    state.PushCopy(index);
                    var function = new LuaFunction(this, _state, _state.Ref(LuaRegistry.Index));
                    return typeof(Delegate).IsAssignableFrom(type) ? function.Cast(type) : function;
                case LuaType.Table:
                    state.PushCopy(index);
                    return new LuaTable(this, _state, _state.Ref(LuaRegistry.Index));
                default:
                    return null;
            }
        }

        public void Get<T>(IntPtr L, int index, out T value)
        {
            value = (T)GetObject(L, index, typeof(T));
        }

        public T GetDelegate<T>(IntPtr L, int index) where T : class
        {
            return (T)GetObject(L, index, typeof(T));
        }

        public bool Assignable<T>(IntPtr L, int index)
        {
            var state = Lua.FromIntPtr(L);
            switch (state.Type(index))
            {
                case LuaType.Nil: return !typeof(T).IsValueType;
                case LuaType.Boolean: return typeof(T) == typeof(bool) || typeof(T) == typeof(object);
                case LuaType.Number: return typeof(T).IsPrimitive || typeof(T).IsEnum || typeof(T) == typeof(object);
                case LuaType.String: return typeof(T) == typeof(string) || typeof(T) == typeof(object);
                case LuaType.UserData: return FastGetCSObj(L, index) is T;
                case LuaType.Function: return typeof(Delegate).IsAssignableFrom(typeof(T));
                default: return typeof(T) == typeof(LuaTable) || typeof(T) == typeof(object);
            }
        }

        // obj[key]: a registered method or getter of the object's type or a base type, else its
        // public member by reflection.
        private int Index(IntPtr L)
        {
            object o = FastGetCSObj(L, 1);
            string key = _state.ToString(2, false);
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                Utils.TypeRegistration registration = Utils.Find(t, L);
                if (registration == null) continue;
                lua_CSFunction function;
                if (registration.Methods.TryGetValue(key, out function))
                {
                    PushMemberFunction(t.FullName + ":" + key, function);
                    return 1;
                }
                if (registration.Getters.TryGetValue(key, out function))
                {
                    return function(L);
                }
            }
            MemberInfo member = o.GetType().GetMember(key, BindingFlags.Public | BindingFlags.Instance).FirstOrDefault();
            if (member is PropertyInfo) Push(L, ((PropertyInfo)member).GetValue(o));
            else if (member is FieldInfo) Push(L, ((FieldInfo)member).GetValue(o));
            else if (member is MethodInfo) PushMemberFunction(o.GetType().FullName + ":" + key, CallByReflection(o.GetType(), key, BindingFlags.Instance));
            else _state.PushNil();
            return 1;
        }

        private int NewIndex(IntPtr L)
        {
            object o = FastGetCSObj(L, 1);
            string key = _state.ToString(2, false);
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                Utils.TypeRegistration registration = Utils.Find(t, L);
                lua_CSFunction setter;
                if (registration != null && registration.Setters.TryGetValue(key, out setter))
                {
                    _state.Remove(2);
                    return setter(L);
                }
            }
            MemberInfo member = o.GetType().GetMember(key, BindingFlags.Public | BindingFlags.Instance).FirstOrDefault();
            if (member is PropertyInfo) ((PropertyInfo)member).SetValue(o, GetObject(L, 3, ((PropertyInfo)member).PropertyType));
            else if (member is FieldInfo) ((FieldInfo)member).SetValue(o, GetObject(L, 3, ((FieldInfo)member).FieldType));
            else return RaiseError(L, "no member " + key + " on " + o.GetType().FullName);
            return 0;
        }

        private int Collect(IntPtr L)
        {
            _objects.Remove(Marshal.ReadInt32(_state.ToUserData(1)));
            return 0;
        }

        private void PushMemberFunction(string name, lua_CSFunction function)
        {
            int reference;
            if (!_memberFunctions.TryGetValue(name, out reference))
            {
                PushCSFunction(function);
                reference = _state.Ref(LuaRegistry.Index);
                _memberFunctions[name] = reference;
            }
            _state.RawGetInteger(LuaRegistry.Index, reference);
        }

        /// <summary>
        /// A method called by reflection: the overload with as many parameters as Lua passes
        /// arguments (after the object or the class, at 1), its result pushed.
        /// </summary>
        internal lua_CSFunction CallByReflection(Type type, string name, BindingFlags binding)
        {
            return L =>
            {
                int count = _state.GetTop() - 1;
                MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.FlattenHierarchy | binding)
                    .First(m => m.Name == name && m.GetParameters().Length == count);
                object[] args = method.GetParameters().Select((p, i) => GetObject(L, i + 2, p.ParameterType)).ToArray();
                object target = method.IsStatic ? null : FastGetCSObj(L, 1);
                object result = method.Invoke(target, args);
                if (method.ReturnType == typeof(void)) return 0;
                Push(L, result);
                return 1;
            };
        }

        /// <summary>A delegate of that type that calls the Lua function with its arguments.</summary>
        internal static Delegate MakeDelegate(Type delegateType, LuaFunction function)
        {
            MethodInfo invoke = delegateType.GetMethod("Invoke");
            ParameterExpression[] parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            Expression call = Expression.Call(Expression.Constant(function), typeof(LuaFunction).GetMethod("Invoke"),
                Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object)))),
                Expression.Constant(invoke.ReturnType, typeof(Type)));
            Expression body = invoke.ReturnType == typeof(void) ? Expression.Block(typeof(void), call) : (Expression)Expression.Convert(call, invoke.ReturnType);
            return Expression.Lambda(delegateType, body, parameters).Compile();
        }
    }
}
