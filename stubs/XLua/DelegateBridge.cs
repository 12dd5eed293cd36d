// Stand-in for xLua's DelegateBridge, the hotfix bridge that calls Lua in place of a patched C# method.
using System;

namespace XLua
{
    /// <summary>
    /// No Lua runs in this build: nothing sets a bridge, so the game never reaches these methods. Their
    /// results that are of the game's own types are dynamic, because this library cannot name them.
    /// </summary>
    public class DelegateBridge
    {
        private static NotSupportedException NoLua() { return new NotSupportedException("no Lua runs in this build"); }

        public void __Gen_Delegate_Imp9(object p0) { throw NoLua(); }
        public void __Gen_Delegate_Imp10(object p0, object p1) { throw NoLua(); }
        public void __Gen_Delegate_Imp12(object p0, object p1, object p2) { throw NoLua(); }
        public void __Gen_Delegate_Imp44(object p0, object p1) { throw NoLua(); }
        public int __Gen_Delegate_Imp56(object p0, object p1) { throw NoLua(); }
        public dynamic __Gen_Delegate_Imp90(object p0, int p1) { throw NoLua(); }
        public dynamic __Gen_Delegate_Imp91(object p0) { throw NoLua(); }
        public dynamic __Gen_Delegate_Imp92(object p0, int p1, object p2, bool p3) { throw NoLua(); }
        public dynamic __Gen_Delegate_Imp93(object p0, int p1, object p2, bool p3, object p4) { throw NoLua(); }
        public dynamic __Gen_Delegate_Imp94(object p0, int p1, object p2) { throw NoLua(); }
        public int __Gen_Delegate_Imp95(object p0, int p1) { throw NoLua(); }
        public dynamic __Gen_Delegate_Imp96(object p0, object p1) { throw NoLua(); }
        public float __Gen_Delegate_Imp97(object p0, object p1) { throw NoLua(); }
        public dynamic __Gen_Delegate_Imp98(object p0, object p1) { throw NoLua(); }
        public dynamic __Gen_Delegate_Imp99(object p0, object p1) { throw NoLua(); }
        public int __Gen_Delegate_Imp100(object p0, object p1) { throw NoLua(); }
        public dynamic __Gen_Delegate_Imp101(object p0, object p1) { throw NoLua(); }
    }
}
