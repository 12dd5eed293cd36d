// Stand-ins for xLua's code-generation attributes. Here they mark code only; no Lua runs.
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
