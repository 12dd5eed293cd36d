using System;
using System.IO;
using FensaVel.UI;
using IxdeZo.Lua;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("game")]
    public class LuaTests
    {
        private readonly GameFixture _game;

        public LuaTests(GameFixture game)
        {
            _game = game;
        }

        [Fact]
        public void AScriptFromTheLuaBundleRunsLuaDataAndAWindowsHooksAndReadsAWrappedClass()
        {
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "AssetBundles", "lua", "LuaTest.txt"),
                "LuaData = { Init = function() inits = (inits or 0) + 1 end }\n" +
                "LuaTestWindow = { OnOpen = function(hash, info) opened = hash:get_Item('n') .. ' ' .. info.AssetName end }\n" +
                "monthCardUser = CS.IxdeZo.Data.MonthCardManager.Instance.IsMonthCardUser\n");
            var lua = MonoSingleton<LuaBehavManager>.Instance.SharedLuaEnv;
            lua.DoString("require 'LuaTest'");

            Singleton<LuaDataManager>.Instance.InitLuaDataForNewHero();
            // A function that the script does not define is skipped.
            Singleton<LuaDataManager>.Instance.SaveLuaData();

            var prefab = new GameObject("LuaTestWindow");
            prefab.AddComponent<UILuaBehavior>().UIKeyName = "LuaTestWindow";
            prefab.SetActive(false);
            var info = new MMUIWindowInfo(new UIWindowData { AssetName = "LuaTestWindow", WindowType = UIWindowType.PopUp }) { AssetPrefab = prefab };
            MMUIManager.Instance.AllUIWindowInfo["LuaTestWindow"] = info;
            MMUIManager.Instance.OpenWindow("LuaTestWindow", MMUIHelper.Hash("n", 7));
            MMUIManager.Instance.CloseWindow("LuaTestWindow");

            Assert.Equal(1L, lua.Global.Get<long>("inits"));
            Assert.Equal("7 LuaTestWindow", lua.Global.Get<string>("opened"));
            Assert.False(lua.Global.Get<bool>("monthCardUser"));
            Assert.Throws<XLua.LuaException>(() => lua.DoString("require 'NoSuchScript'"));
        }
    }
}
