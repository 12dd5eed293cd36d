/*
 * Runs Lua through the shared XLua environment held by LuaBehavManager. The first test writes a
 * script into the lua asset bundle folder, requires it and checks three hooks. The script's
 * LuaData.Init must run when data is set up for a new hero, and a window table's OnOpen must run
 * when MMUIManager opens a window whose UILuaBehavior carries that table's name. A C# property
 * must also be readable through CS. The second test calls PurchaseGoldManager from Lua, checks the
 * hero's gold and diamonds, and then puts both back.
 */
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
            // The script only sets Lua globals (inits, opened, monthCardUser), which the asserts
            // read back through lua.Global after the calls below.
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "AssetBundles", "lua", "LuaTest.txt"),
                "LuaData = { Init = function() inits = (inits or 0) + 1 end }\n" +
                "LuaTestWindow = { OnOpen = function(hash, info) opened = hash:get_Item('n') .. ' ' .. info.AssetName end }\n" +
                "monthCardUser = CS.IxdeZo.Data.MonthCardManager.Instance.IsMonthCardUser\n");
            var lua = MonoSingleton<LuaBehavManager>.Instance.SharedLuaEnv;
            lua.DoString("require 'LuaTest'");

            // LuaData.Init counts its calls in inits, which must be 1 here.
            Singleton<LuaDataManager>.Instance.InitLuaDataForNewHero();
            // A function that the script does not define is skipped.
            Singleton<LuaDataManager>.Instance.SaveLuaData();

            var prefab = new GameObject("LuaTestWindow");
            prefab.AddComponent<UILuaBehavior>().UIKeyName = "LuaTestWindow";
            prefab.SetActive(false);
            // The window is entered by hand into AllUIWindowInfo with an inactive prefab, so
            // OpenWindow can find it by name. The hash carries n = 7, which OnOpen joins with the
            // asset name into "7 LuaTestWindow".
            var info = new MMUIWindowInfo(new UIWindowData { AssetName = "LuaTestWindow", WindowType = UIWindowType.PopUp }) { AssetPrefab = prefab };
            MMUIManager.Instance.AllUIWindowInfo["LuaTestWindow"] = info;
            MMUIManager.Instance.OpenWindow("LuaTestWindow", MMUIHelper.Hash("n", 7));
            MMUIManager.Instance.CloseWindow("LuaTestWindow");

            Assert.Equal(1L, lua.Global.Get<long>("inits"));
            Assert.Equal("7 LuaTestWindow", lua.Global.Get<string>("opened"));
            Assert.False(lua.Global.Get<bool>("monthCardUser"));
            // A script name with no file makes require raise a LuaException.
            Assert.Throws<XLua.LuaException>(() => lua.DoString("require 'NoSuchScript'"));
        }

        [Fact]
        public void LuaBuysGoldForDiamondsThroughThePurchaseGoldManagersWrapAndShortDiamondsAreRefused()
        {
            var hero = IxdeZo.User.Me.CurHero;
            var gold = hero.Gold;
            var diamond = hero.Diamond;
            // With 100 diamonds one purchase at 20 fits and leaves 80, which is below the 90 that
            // five purchases cost, so BuyFive is refused.
            hero.Diamond = 100;
            var lua = MonoSingleton<LuaBehavManager>.Instance.SharedLuaEnv;
            lua.DoString("local m = CS.IxdeZo.Data.PurchaseGoldManager()\n" +
                "price, price5, once = m.BuyOncePrice, m.Buy5Price, m.RewardGoldOnce\nm:BuyOnce()\nm:BuyFive()");

            long price = lua.Global.Get<long>("price");
            double once = lua.Global.Get<double>("once");
            // One purchase paid; the five, at 90 diamonds, found 80 left and were refused.
            Assert.Equal(20L, price);
            Assert.Equal(90L, lua.Global.Get<long>("price5"));
            Assert.Equal(100 - price, (long)hero.Diamond);
            Assert.Equal(gold + (int)once, hero.Gold);
            Assert.True(once > 0);
            Assert.Contains("LOCAL_TEXT_CS_600", _game.Log);
            MMUIManager.Instance.CloseWindow("CommonRewardPopup");
            hero.Gold = gold;
            hero.Diamond = diamond;
        }
    }
}
