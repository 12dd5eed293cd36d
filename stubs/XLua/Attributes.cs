// Stand-ins for xLua's code-generation attributes. Here they mark code only; no Lua runs.
using System;

namespace XLua
{
    public enum GenFlag { No = 0, GCOptimize = 1 }

    public enum HotfixFlag { Stateless = 0, Stateful = 1, ValueTypeBoxing = 2, IgnoreProperty = 4, IgnoreNotPublic = 8, Inline = 16, IntKey = 32 }

    public class LuaCallCSharpAttribute : Attribute
    {
        public GenFlag GenFlag { get; set; }
        public LuaCallCSharpAttribute() { }
        public LuaCallCSharpAttribute(GenFlag flag) { GenFlag = flag; }
    }

    public class HotfixAttribute : Attribute
    {
        public HotfixAttribute() { }
        public HotfixAttribute(HotfixFlag flag) { }
        public HotfixAttribute(HotfixFlag flag, bool inherited) { }
    }

    public class CSharpCallLuaAttribute : Attribute { }
}
