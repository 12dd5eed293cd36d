// Stand-in for xLua's native API (XLua.LuaDLL): the Lua calls that the generated wraps make, handed
// on to the Lua 5.4 of the KeraLua package. luaL_error does not jump out of the C# callback: it
// leaves an error mark and the message as the callback's results, and the Lua side raises the
// error once the callback has returned (see ObjectTranslator.PushCSFunction).
using System;

namespace XLua.LuaDLL
{
    public delegate int lua_CSFunction(IntPtr L);

    public static class Lua
    {
        private static KeraLua.Lua S(IntPtr L)
        {
            return KeraLua.Lua.FromIntPtr(L);
        }

        public static int lua_gettop(IntPtr L) { return S(L).GetTop(); }

        public static void lua_pushstring(IntPtr L, string s)
        {
            if (s == null) S(L).PushNil(); else S(L).PushString(s);
        }

        public static string lua_tostring(IntPtr L, int index)
        {
            var state = S(L);
            return state.IsString(index) ? state.ToString(index, false) : null;
        }

        public static bool lua_toboolean(IntPtr L, int index) { return S(L).ToBoolean(index); }

        public static void lua_pushboolean(IntPtr L, bool value) { S(L).PushBoolean(value); }

        public static void lua_pushnumber(IntPtr L, double value) { S(L).PushNumber(value); }

        public static double lua_tonumber(IntPtr L, int index) { return S(L).ToNumber(index); }

        public static void xlua_pushinteger(IntPtr L, int value) { S(L).PushInteger(value); }

        public static int xlua_tointeger(IntPtr L, int index) { return (int)S(L).ToNumber(index); }

        public static int luaL_error(IntPtr L, string message)
        {
            return ObjectTranslator.RaiseError(L, message);
        }
    }
}
