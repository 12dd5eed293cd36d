/*
 * Owns the single xLua LuaEnv shared by the game's Lua code and creates it on init with a loader
 * that reads Lua sources as TextAssets from the "lua" asset bundle. RunLua starts the scripts by
 * requiring Main, Update ticks the env each frame, and OnDestroy disposes it.
 */
using IxdeZo;
using IxdeZo.AB;
using FensaVel.UI;
using UnityEngine;
using XLua;

namespace IxdeZo.Lua
{
    public class LuaBehavManager : MonoSingleton<LuaBehavManager>
    {
        public LuaEnv SharedLuaEnv;

        protected override void OnInit()
        {
            base.OnInit();
            SharedLuaEnv = new LuaEnv();
            SharedLuaEnv.AddLoader(ResourceLoader);
        }

        public void RunLua()
        {
            SharedLuaEnv.DoString("require 'Main'");
        }

        public void ReloadLuaScripts()
        {
            // ReloadAll is optional: if Lua defines no such global, only the UI delegates are
            // cleared.
            Singleton<MMUIManager>.Instance.ClearAllLuaDelegate();
            var reloadAll = SharedLuaEnv.Global.Get<System.Action>("ReloadAll");
            if (reloadAll != null)
            {
                reloadAll();
            }
            Debug.Log("reload lua scripts success");
        }

        void Update()
        {
            if (SharedLuaEnv != null)
            {
                SharedLuaEnv.Tick();
            }
        }

        void OnDestroy()
        {
            SharedLuaEnv.Dispose();
        }

        /// <summary>
        /// Returning null tells xLua that this loader has no such file.
        /// </summary>
        private byte[] ResourceLoader(ref string fileName)
        {
            TextAsset textAsset = Singleton<AssetBundleManager>.Instance.GetAssetBundle("lua").LoadAsset<TextAsset>(fileName);
            return textAsset != null ? textAsset.bytes : null;
        }
    }
}
