/*
 * Exposes the C# type IxdeZo.Data.PurchaseGoldManager to Lua through XLua. __Register builds two
 * tables on the Lua state: an object table with two methods and four read-only getters, and a
 * class table whose call creates a new instance through __CreateInstance. Each callback finds the
 * ObjectTranslator for the state and reads the target object from stack slot 1. It then calls the
 * C# member and returns how many values it pushed. Any C# exception inside the try blocks becomes
 * a Lua error carrying the exception text.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class IxdeZoDataPurchaseGoldManagerWrap 
    {
		public IxdeZoDataPurchaseGoldManagerWrap()
		{
		}
        
		/// <summary>
		/// Must run once per Lua state before Lua code uses this type, because every callback below
		/// depends on the tables it registers.
		/// </summary>
		public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The counts give the table sizes to prepare: 0 metamethods, 2 methods, 4 getters, 0
            // setters. They match the RegisterFunc calls that follow, so adding a member means
            // changing these numbers too.
            Utils.BeginObjectRegister(typeof(IxdeZo.Data.PurchaseGoldManager), L, translator, 0, 2, 4, 0, -1);
			
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "BuyOnce", _m_BuyOnce);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "BuyFive", _m_BuyFive);
			
			// Only getters are registered, so from Lua these four values can be read but not
			// assigned.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "BuyOncePrice", _g_get_BuyOncePrice);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "RewardGoldOnce", _g_get_RewardGoldOnce);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Buy5Price", _g_get_Buy5Price);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "BaseMin", _g_get_BaseMin);
			
			
			Utils.EndObjectRegister(typeof(IxdeZo.Data.PurchaseGoldManager), L, translator, null, null, null, null, null);

            // The 1 reserves a slot for the single class field, UnderlyingSystemType; there are no
            // static getters or setters.
            Utils.BeginClassRegister(typeof(IxdeZo.Data.PurchaseGoldManager), L, __CreateInstance, 1, 0, 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(IxdeZo.Data.PurchaseGoldManager));
			
			
            Utils.EndClassRegister(typeof(IxdeZo.Data.PurchaseGoldManager), L, translator);
        }

        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // A count of exactly 1 means nothing beyond the value in slot 1 was passed, which
                // matches the parameterless constructor; any other count falls through to the
                // error below.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    IxdeZo.Data.PurchaseGoldManager gen_ret = new IxdeZo.Data.PurchaseGoldManager();
					translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached for every argument count other than 1.
            return LuaAPI.luaL_error(L, "invalid arguments to IxdeZo.Data.PurchaseGoldManager constructor!");
            
        }
        
		
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_BuyOnce(RealStatePtr L)
        {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 holds the object the method was called on, as in a Lua colon call such as
                // obj:BuyOnce().
                IxdeZo.Data.PurchaseGoldManager gen_to_be_invoked = (IxdeZo.Data.PurchaseGoldManager)translator.FastGetCSObj(L, 1);
            try {
            
            
                
                {
                    
                    gen_to_be_invoked.BuyOnce(  );
                    
                    
                    
                    // BuyOnce returns nothing to Lua, so no values are pushed and 0 is returned.
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_BuyFive(RealStatePtr L)
        {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                IxdeZo.Data.PurchaseGoldManager gen_to_be_invoked = (IxdeZo.Data.PurchaseGoldManager)translator.FastGetCSObj(L, 1);
            try {
            
            
                
                {
                    
                    // Same shape as BuyOnce; the only difference is the C# method called.
                    gen_to_be_invoked.BuyFive(  );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
        
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_BuyOncePrice(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                IxdeZo.Data.PurchaseGoldManager gen_to_be_invoked = (IxdeZo.Data.PurchaseGoldManager)translator.FastGetCSObj(L, 1);
                // Pushed as a Lua integer, whereas RewardGoldOnce and BaseMin below use
                // lua_pushnumber and arrive as Lua floats.
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.BuyOncePrice);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // One result, the property value, was left on the stack.
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_RewardGoldOnce(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                IxdeZo.Data.PurchaseGoldManager gen_to_be_invoked = (IxdeZo.Data.PurchaseGoldManager)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.RewardGoldOnce);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Buy5Price(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                IxdeZo.Data.PurchaseGoldManager gen_to_be_invoked = (IxdeZo.Data.PurchaseGoldManager)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, gen_to_be_invoked.Buy5Price);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_BaseMin(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                IxdeZo.Data.PurchaseGoldManager gen_to_be_invoked = (IxdeZo.Data.PurchaseGoldManager)translator.FastGetCSObj(L, 1);
                // BaseMin uses lua_pushnumber, so Lua receives a floating-point number.
                LuaAPI.lua_pushnumber(L, gen_to_be_invoked.BaseMin);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
		
		
    }
}
