using System;

namespace XLua
{
    /// <summary>
    /// The pushers that the generated wraps call for the game's enums: each hands its value to Lua
    /// as the translator hands any C# object.
    /// </summary>
    public static class WrapPusher
    {
        public static void PushIxdeZoDataPrivilegeType(this ObjectTranslator translator, IntPtr L, IxdeZo.Data.PrivilegeType value)
        {
            translator.Push(L, value);
        }
    }
}
