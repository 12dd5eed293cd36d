// Stand-in for xLua's Utils: what the generated wraps register for their types (methods, getters,
// setters, the class's constructor and fields). A type's wrap is found by xLua's naming of
// generated code, XLua.CSObjectWrap.<full name without dots>Wrap, and its __Register runs the
// first time Lua needs the type.
using System;
using System.Collections.Generic;
using XLua.LuaDLL;

namespace XLua
{
    public static class Utils
    {
        public const int CLS_IDX = -4;
        public const int METHOD_IDX = -3;
        public const int GETTER_IDX = -2;
        public const int SETTER_IDX = -1;

        internal class TypeRegistration
        {
            public readonly Dictionary<string, lua_CSFunction> Methods = new Dictionary<string, lua_CSFunction>();
            public readonly Dictionary<string, lua_CSFunction> Getters = new Dictionary<string, lua_CSFunction>();
            public readonly Dictionary<string, lua_CSFunction> Setters = new Dictionary<string, lua_CSFunction>();
            public readonly Dictionary<string, lua_CSFunction> ClassFunctions = new Dictionary<string, lua_CSFunction>();
            public readonly Dictionary<string, object> ClassFields = new Dictionary<string, object>();
            public lua_CSFunction Creator;
        }

        private static readonly Dictionary<Type, TypeRegistration> _registrations = new Dictionary<Type, TypeRegistration>();
        private static TypeRegistration _current;

        /// <summary>The type's registration, its wrap run first if it has one; null for a type without a wrap.</summary>
        internal static TypeRegistration Find(Type type, IntPtr L)
        {
            TypeRegistration registration;
            if (_registrations.TryGetValue(type, out registration)) return registration;
            _registrations[type] = null;
            Type wrap = type.Assembly.GetType("XLua.CSObjectWrap." + type.FullName.Replace(".", "").Replace("+", "") + "Wrap");
            if (wrap != null)
            {
                wrap.GetMethod("__Register").Invoke(null, new object[] { L });
            }
            return _registrations[type];
        }

        private static TypeRegistration Begin(Type type)
        {
            TypeRegistration registration;
            if (!_registrations.TryGetValue(type, out registration) || registration == null)
            {
                registration = new TypeRegistration();
                _registrations[type] = registration;
            }
            _current = registration;
            return registration;
        }

        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count, int getter_count, int setter_count, int type_id = -1)
        {
            Begin(type);
        }

        /// <summary>
        /// Empty in this stub. In xLua it finishes the type's metatable, setting __index and
        /// __newindex from the registered methods, getters and setters, the indexers and the base
        /// type.
        /// </summary>
        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, lua_CSFunction csIndexer, lua_CSFunction csNewIndexer, Type base_type, lua_CSFunction arrayIndexer, lua_CSFunction arrayNewIndexer)
        {
        }

        public static void BeginClassRegister(Type type, IntPtr L, lua_CSFunction creator, int class_field_count, int static_getter_count, int static_setter_count)
        {
            Begin(type).Creator = creator;
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            _current = null;
        }

        /// <summary>
        /// Here the function goes into a dictionary of the type being registered, and an idx other
        /// than these four is dropped. xLua sets it into the Lua table at stack slot idx.
        /// </summary>
        public static void RegisterFunc(IntPtr L, int idx, string name, lua_CSFunction func)
        {
            switch (idx)
            {
                case METHOD_IDX: _current.Methods[name] = func; break;
                case GETTER_IDX: _current.Getters[name] = func; break;
                case SETTER_IDX: _current.Setters[name] = func; break;
                case CLS_IDX: _current.ClassFunctions[name] = func; break;
            }
        }

        public static void RegisterObject(IntPtr L, ObjectTranslator translator, int idx, string name, object obj)
        {
            _current.ClassFields[name] = obj;
        }
    }
}
