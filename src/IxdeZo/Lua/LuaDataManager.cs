/*
 * Forwards save-data lifecycle calls (new hero init, save, load, load from server JSON, refresh,
 * reset) to functions in the Lua table LuaData. Each delegate is looked up in LuaBehavManager's
 * shared LuaEnv on first use and cached. If the lookup gives null, the call does nothing and the
 * lookup is retried next time. So the env must exist, and the LuaData scripts must have run before
 * any call has an effect.
 */
using IxdeZo.Data;
using XLua;

namespace IxdeZo.Lua
{
    /// <summary>
    /// lua数据管理
    /// </summary>
    public class LuaDataManager : Singleton<LuaDataManager>
    {
        private DataVoidDelegate _initLuaData;
        private DataVoidDelegate _saveLuaData;
        private DataVoidDelegate _loadLuaData;
        private DataVoidDelegate _refreshLuaData;
        private DataVoidDelegate _resetLuaData;
        private DataStringDelegate _loadLuaDataFromServer;

        /// <summary>
        /// CSharpCallLua lets xLua build a bridge for this delegate type, so GetInPath can return a
        /// Lua function as it.
        /// </summary>
        [CSharpCallLua]
        public delegate void DataVoidDelegate();

        [CSharpCallLua]
        public delegate void DataStringDelegate(string jsonData);

        [SingletonData("NewHeroData")]
        public void InitLuaDataForNewHero()
        {
            if (_initLuaData == null)
            {
                // Nothing in this class resets the cached delegates, so once a lookup succeeds,
                // later reassignment of LuaData.Init in Lua is not seen.
                _initLuaData = MonoSingleton<LuaBehavManager>.Instance.SharedLuaEnv.Global.GetInPath<DataVoidDelegate>("LuaData.Init");
            }
            if (_initLuaData != null)
            {
                _initLuaData();
            }
        }

        public void SaveLuaData()
        {
            if (_saveLuaData == null)
            {
                _saveLuaData = MonoSingleton<LuaBehavManager>.Instance.SharedLuaEnv.Global.GetInPath<DataVoidDelegate>("LuaData.Save");
            }
            if (_saveLuaData != null)
            {
                _saveLuaData();
            }
        }

        public void LoadLuaData()
        {
            if (_loadLuaData == null)
            {
                _loadLuaData = MonoSingleton<LuaBehavManager>.Instance.SharedLuaEnv.Global.GetInPath<DataVoidDelegate>("LuaData.Load");
            }
            if (_loadLuaData != null)
            {
                _loadLuaData();
            }
        }

        public void LoadLuaDataFromServer(string jsonData)
        {
            if (_loadLuaDataFromServer == null)
            {
                // The JSON text is passed to Lua unparsed.
                _loadLuaDataFromServer = MonoSingleton<LuaBehavManager>.Instance.SharedLuaEnv.Global.GetInPath<DataStringDelegate>("LuaData.LoadFromServer");
            }
            if (_loadLuaDataFromServer != null)
            {
                _loadLuaDataFromServer(jsonData);
            }
        }

        public void RefreshLuaData()
        {
            if (_refreshLuaData == null)
            {
                _refreshLuaData = MonoSingleton<LuaBehavManager>.Instance.SharedLuaEnv.Global.GetInPath<DataVoidDelegate>("LuaData.Refresh");
            }
            if (_refreshLuaData != null)
            {
                _refreshLuaData();
            }
        }

        public void ResetLuaData()
        {
            if (_resetLuaData == null)
            {
                _resetLuaData = MonoSingleton<LuaBehavManager>.Instance.SharedLuaEnv.Global.GetInPath<DataVoidDelegate>("LuaData.Reset");
            }
            if (_resetLuaData != null)
            {
                _resetLuaData();
            }
        }
    }
}
