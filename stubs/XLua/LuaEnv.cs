// Stand-in for xLua's Lua environment, on the Lua 5.4 of the KeraLua package: run Lua text, find
// required modules through the game's loaders, read globals and turn Lua functions into delegates.
// CS.<namespace>.<type> gives Lua a C# class: its registered wrap (or reflection) calls its
// constructor and static members.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using KeraLua;

namespace XLua
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
    }

    /// <summary>A Lua value that C# holds by its place in the registry.</summary>
    public abstract class LuaReference : IDisposable
    {
        internal readonly ObjectTranslator Translator;
        internal readonly Lua State;
        internal readonly int Ref;

        internal LuaReference(ObjectTranslator translator, Lua state, int reference)
        {
            Translator = translator;
            State = state;
            Ref = reference;
        }

        public void Dispose()
        {
            State.Unref(LuaRegistry.Index, Ref);
        }
    }

    public class LuaTable : LuaReference
    {
        internal LuaTable(ObjectTranslator translator, Lua state, int reference) : base(translator, state, reference) { }

        public T Get<T>(string key)
        {
            // Unlike xLua, whose Get reads the key as one field, this stub treats a key with dots
            // as a path and follows it through nested tables.
            return GetInPath<T>(key);
        }

        /// <summary>The value at a dotted path of fields ("LuaData.Init"); default where the path ends early.</summary>
        public T GetInPath<T>(string path)
        {
            int top = State.GetTop();
            State.RawGetInteger(LuaRegistry.Index, Ref);
            foreach (string key in path.Split('.'))
            {
                if (State.Type(-1) != LuaType.Table)
                {
                    State.SetTop(top);
                    return default(T);
                }
                State.GetField(-1, key);
            }
            object value = Translator.GetObject(State.Handle, -1, typeof(T));
            State.SetTop(top);
            return value == null ? default(T) : (T)value;
        }
    }

    public class LuaFunction : LuaReference
    {
        internal LuaFunction(ObjectTranslator translator, Lua state, int reference) : base(translator, state, reference) { }

        internal Delegate Cast(Type delegateType)
        {
            return ObjectTranslator.MakeDelegate(delegateType, this);
        }

        /// <summary>Calls the function with these arguments; its first result as that type.</summary>
        public object Invoke(object[] args, Type returnType)
        {
            int top = State.GetTop();
            State.RawGetInteger(LuaRegistry.Index, Ref);
            foreach (object arg in args)
            {
                Translator.Push(State.Handle, arg);
            }
            if (State.PCall(args.Length, 1, 0) != LuaStatus.OK)
            {
                string message = State.ToString(-1, false);
                State.SetTop(top);
                throw new LuaException(message);
            }
            object result = returnType == typeof(void) ? null : Translator.GetObject(State.Handle, -1, returnType);
            State.SetTop(top);
            return result;
        }
    }

    public class LuaEnv : IDisposable
    {
        public delegate byte[] CustomLoader(ref string filepath);

        private const string CSScript =
            "local find = ...\n" +
            "local function space(path)\n" +
            "  return setmetatable({}, { __index = function(t, k)\n" +
            "    local full = path == '' and k or path .. '.' .. k\n" +
            "    local v = find(full)\n" +
            "    if v == nil then v = space(full) end\n" +
            "    rawset(t, k, v)\n" +
            "    return v\n" +
            "  end })\n" +
            "end\n" +
            "CS = space('')\n" +
            "return function(searcher) table.insert(package.searchers, 2, searcher) end";

        private readonly Lua _state;
        private readonly ObjectTranslator _translator;
        private readonly List<CustomLoader> _loaders = new List<CustomLoader>();

        public LuaTable Global;

        public LuaEnv()
        {
            _state = new Lua();
            _translator = new ObjectTranslator(_state);
            ObjectTranslatorPool.Instance.Add(_translator);
            _state.PushGlobalTable();
            Global = new LuaTable(_translator, _state, _state.Ref(LuaRegistry.Index));

            _state.LoadString(CSScript, "CS");
            _translator.PushCSFunction(FindClass);
            _state.Call(1, 1);
            _translator.PushCSFunction(SearchLoaders);
            _state.Call(1, 0);
        }

        public void AddLoader(CustomLoader loader)
        {
            _loaders.Add(loader);
        }

        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            int top = _state.GetTop();
            // The env argument is ignored, so the chunk always runs in the global table; xLua's
            // DoString makes env the chunk's environment.
            if (_state.LoadString(chunk, chunkName) != LuaStatus.OK || _state.PCall(0, -1, 0) != LuaStatus.OK)
            {
                string message = _state.ToString(-1, false);
                _state.SetTop(top);
                throw new LuaException(message);
            }
            var results = new object[_state.GetTop() - top];
            for (int i = 0; i < results.Length; i++)
            {
                results[i] = _translator.GetObject(_state.Handle, top + 1 + i, typeof(object));
            }
            _state.SetTop(top);
            return results;
        }

        /// <summary>Runs a step of Lua's garbage collection.</summary>
        public void Tick()
        {
            _state.GarbageCollector(LuaGC.Step, 0);
        }

        public void Dispose()
        {
            ObjectTranslatorPool.Instance.Remove(_translator);
            _state.Close();
        }

        // require's searcher: the first loader that gives the module's text.
        private int SearchLoaders(IntPtr L)
        {
            string name = _state.ToString(1, false);
            foreach (CustomLoader loader in _loaders)
            {
                string path = name;
                byte[] bytes = loader(ref path);
                if (bytes == null) continue;
                if (_state.LoadBuffer(bytes, "@" + path) != LuaStatus.OK)
                {
                    return ObjectTranslator.RaiseError(L, _state.ToString(-1, false));
                }
                return 1;
            }
            _state.PushString("\n\tno custom loader gives '" + name + "'");
            return 1;
        }

        // CS.a.b.C: the class C, or nil where a.b.C names a namespace.
        private int FindClass(IntPtr L)
        {
            string name = _state.ToString(1, false);
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
            if (type == null)
            {
                _state.PushNil();
                return 1;
            }
            Utils.TypeRegistration registration = Utils.Find(type, L);
            _state.NewTable();
            if (registration != null)
            {
                foreach (KeyValuePair<string, object> field in registration.ClassFields)
                {
                    _translator.Push(L, field.Value);
                    _state.SetField(-2, field.Key);
                }
                foreach (KeyValuePair<string, LuaDLL.lua_CSFunction> function in registration.ClassFunctions)
                {
                    _translator.PushCSFunction(function.Value);
                    _state.SetField(-2, function.Key);
                }
            }
            _state.NewTable();
            _translator.PushCSFunction(registration != null && registration.Creator != null ? registration.Creator : Construct(type));
            _state.SetField(-2, "__call");
            _translator.PushCSFunction(StaticMember(type));
            _state.SetField(-2, "__index");
            _state.SetMetaTable(-2);
            return 1;
        }

        // A class called by reflection: the constructor with as many parameters as Lua passes.
        private LuaDLL.lua_CSFunction Construct(Type type)
        {
            return L =>
            {
                int count = _state.GetTop() - 1;
                // xLua picks an overload by the argument types as well, but this stub takes the
                // first public constructor with the same number of parameters, and First throws
                // where none has that count.
                ConstructorInfo constructor = type.GetConstructors().First(c => c.GetParameters().Length == count);
                object[] args = constructor.GetParameters().Select((p, i) => _translator.GetObject(L, i + 2, p.ParameterType)).ToArray();
                _translator.Push(L, constructor.Invoke(args));
                return 1;
            };
        }

        // Class.Member: a static field, property or method, by reflection.
        private LuaDLL.lua_CSFunction StaticMember(Type type)
        {
            return L =>
            {
                string key = _state.ToString(2, false);
                MemberInfo member = type.GetMember(key, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).FirstOrDefault();
                if (member is PropertyInfo) _translator.Push(L, ((PropertyInfo)member).GetValue(null));
                else if (member is FieldInfo) _translator.Push(L, ((FieldInfo)member).GetValue(null));
                else if (member is MethodInfo) _translator.PushCSFunction(_translator.CallByReflection(type, key, BindingFlags.Static));
                else _state.PushNil();
                return 1;
            };
        }
    }
}
