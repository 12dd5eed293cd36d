/*
 * Exposes IxdeZo.Data.GuildBattleStoreManager to Lua through XLua. __Register fills the instance
 * method, getter and setter tables and a class table whose constructor is __CreateInstance. Every
 * callback follows the same path: it looks up the ObjectTranslator bound to the Lua state, reads
 * the manager from stack slot 1 and any argument from slot 2, calls the C# member and pushes
 * results back. Exceptions raised inside a callback's try block reach Lua as errors that carry the
 * exception text. Lua code has to use colon syntax for methods, such as manager:Save(), so that
 * the manager lands in slot 1.
 */
using System;
using System.Collections.Generic;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
using UnityEngine;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Keeps no fields. Each callback looks up its translator from L on every call, so one set of
    /// static callbacks can serve several Lua states.
    /// </summary>
    public class IxdeZoDataGuildBattleStoreManagerWrap 	
    {
        /// <summary>
        /// Must run for a Lua state before scripts in that state use the type's members. The Begin
        /// and End calls have to bracket their RegisterFunc calls, because those calls reach the
        /// tables by negative stack index relative to what Begin pushed.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
            // Find returns the translator that owns this L, so objects are pushed into and read
            // from the right state.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The sizes passed here are 0 metamethods, 9 methods, 2 getters and 1 setter. They
            // equal the RegisterFunc calls that follow and must be updated whenever a member is
            // added or removed.
            Utils.BeginObjectRegister(typeof(IxdeZo.Data.GuildBattleStoreManager), L, translator, 0, 9, 2, 1, -1);
            
            // Index -3 addresses the method table, -2 the getter table and -1 the setter table
            // left on the stack by BeginObjectRegister.
            Utils.RegisterFunc(L, -3, "PurchaseItem", _m_PurchaseItem);
            Utils.RegisterFunc(L, -3, "InitLocalData", _m_InitLocalData);
            Utils.RegisterFunc(L, -3, "InitEventListener", _m_InitEventListener);
            Utils.RegisterFunc(L, -3, "BattleStorePurchase", _m_BattleStorePurchase);
            Utils.RegisterFunc(L, -3, "HandlerRefreshStore", _m_HandlerRefreshStore);
            Utils.RegisterFunc(L, -3, "RefreshStore", _m_RefreshStore);
            Utils.RegisterFunc(L, -3, "Save", _m_Save);
            Utils.RegisterFunc(L, -3, "Load", _m_Load);
            Utils.RegisterFunc(L, -3, "LoadFromServer", _m_LoadFromServer);
            
            // Getters and setters are keyed by member name, so AllBattleStoreItemInfo appears in
            // both tables. Reading it in Lua runs the getter, and assigning it runs the setter.
            Utils.RegisterFunc(L, -2, "BattleStoreRefreshPrice", _g_get_BattleStoreRefreshPrice);
            Utils.RegisterFunc(L, -2, "AllBattleStoreItemInfo", _g_get_AllBattleStoreItemInfo);
            
            // BattleStoreRefreshPrice has only a getter entry, so Lua can read it but this wrapper
            // offers no way to assign it.
            Utils.RegisterFunc(L, -1, "AllBattleStoreItemInfo", _s_set_AllBattleStoreItemInfo);
            
            Utils.EndObjectRegister(typeof(IxdeZo.Data.GuildBattleStoreManager), L, translator, null, null, null, null, null);
            
            // The class table gets __CreateInstance as its constructor and room for one class
            // field, UnderlyingSystemType. No static getters or setters are registered.
            Utils.BeginClassRegister(typeof(IxdeZo.Data.GuildBattleStoreManager), L, __CreateInstance, 1, 0, 0);
            
            // Index -4 addresses the class table pushed by BeginClassRegister. Scripts can read
            // UnderlyingSystemType to obtain the System.Type of the manager.
            Utils.RegisterObject(L, translator, -4, "UnderlyingSystemType", typeof(IxdeZo.Data.GuildBattleStoreManager));
            
            Utils.EndClassRegister(typeof(IxdeZo.Data.GuildBattleStoreManager), L, translator);
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // When Lua calls the class table, the table itself is argument 1, so a stack top
                // of exactly 1 means no user arguments. For example, GuildBattleStoreManager()
                // gives a top of 1 and builds an instance, while GuildBattleStoreManager(5) gives
                // a top of 2 and falls through to the invalid-arguments error.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    
                    IxdeZo.Data.GuildBattleStoreManager __cl_gen_ret = new IxdeZo.Data.GuildBattleStoreManager();
                    // Push places the new manager on the Lua stack, and returning 1 tells Lua that
                    // one result is waiting there.
                    translator.Push(L, __cl_gen_ret);
                    
                    
                    return 1;
                }
                
            }
            catch(Exception __gen_e) {
                // Concatenating the exception calls its ToString, so the Lua error text includes
                // the exception type, message and stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // Reached only when the argument count did not match, in which case no instance has
            // been pushed.
            return LuaAPI.luaL_error(L, "invalid arguments to IxdeZo.Data.GuildBattleStoreManager constructor!");
            
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_PurchaseItem(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.Data.GuildBattleStoreManager __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBattleStoreManager)translator.FastGetCSObj(L, 1);
            
        
            try {
                
                {
                    BattleStoreItemInfo info = (BattleStoreItemInfo)translator.GetObject(L, 2, typeof(BattleStoreItemInfo));
                    
                    __cl_gen_to_be_invoked.PurchaseItem( info );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_InitLocalData(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.Data.GuildBattleStoreManager __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBattleStoreManager)translator.FastGetCSObj(L, 1);
            
        
            try {
                
                {
                    __cl_gen_to_be_invoked.InitLocalData(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_InitEventListener(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.Data.GuildBattleStoreManager __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBattleStoreManager)translator.FastGetCSObj(L, 1);
            
        
            try {
                
                {
                    __cl_gen_to_be_invoked.InitEventListener(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_BattleStorePurchase(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.Data.GuildBattleStoreManager __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBattleStoreManager)translator.FastGetCSObj(L, 1);
            
        
            try {
                
                {
                    __cl_gen_to_be_invoked.BattleStorePurchase(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_HandlerRefreshStore(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.Data.GuildBattleStoreManager __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBattleStoreManager)translator.FastGetCSObj(L, 1);
            
        
            try {
                
                {
                    LitJson.JsonData json = (LitJson.JsonData)translator.GetObject(L, 2, typeof(LitJson.JsonData));
                    
                    __cl_gen_to_be_invoked.HandlerRefreshStore( json );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_RefreshStore(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.Data.GuildBattleStoreManager __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBattleStoreManager)translator.FastGetCSObj(L, 1);
            
        
            try {
                
                {
                    __cl_gen_to_be_invoked.RefreshStore(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Save(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.Data.GuildBattleStoreManager __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBattleStoreManager)translator.FastGetCSObj(L, 1);
            
        
            try {
                
                {
                    __cl_gen_to_be_invoked.Save(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Load(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.Data.GuildBattleStoreManager __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBattleStoreManager)translator.FastGetCSObj(L, 1);
            
        
            try {
                
                {
                    __cl_gen_to_be_invoked.Load(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_LoadFromServer(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.Data.GuildBattleStoreManager __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBattleStoreManager)translator.FastGetCSObj(L, 1);
            
        
            try {
                
                {
                    LitJson.JsonData json = (LitJson.JsonData)translator.GetObject(L, 2, typeof(LitJson.JsonData));
                    
                    __cl_gen_to_be_invoked.LoadFromServer( json );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_BattleStoreRefreshPrice(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.Data.GuildBattleStoreManager __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBattleStoreManager)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, __cl_gen_to_be_invoked.BattleStoreRefreshPrice);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_AllBattleStoreItemInfo(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.Data.GuildBattleStoreManager __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBattleStoreManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked.AllBattleStoreItemInfo);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_AllBattleStoreItemInfo(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.Data.GuildBattleStoreManager __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBattleStoreManager)translator.FastGetCSObj(L, 1);
                __cl_gen_to_be_invoked.AllBattleStoreItemInfo = (Dictionary<int, BattleStoreItemInfo>)translator.GetObject(L, 2, typeof(Dictionary<int, BattleStoreItemInfo>));
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
    }
}
