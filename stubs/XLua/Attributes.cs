// Stand-ins for xLua's attributes: code-generation marks, and the callback mark of the wraps.
using System;

namespace XLua
{
    public enum GenFlag { No = 0 }

    public enum HotfixFlag { Stateless = 0 }

    public class LuaCallCSharpAttribute : Attribute
    {
        public GenFlag GenFlag;

        public LuaCallCSharpAttribute() { }
        public LuaCallCSharpAttribute(GenFlag flag) { }
    }

    public class HotfixAttribute : Attribute
    {
        public HotfixAttribute() { }
        public HotfixAttribute(HotfixFlag flag) { }
        public HotfixAttribute(HotfixFlag flag, bool inherited) { }
    }

    public class CSharpCallLuaAttribute : Attribute { }
}

namespace XLua
{
    /// <summary>Marks a static method that native Lua calls back; nothing to do on .NET.</summary>
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }
}
