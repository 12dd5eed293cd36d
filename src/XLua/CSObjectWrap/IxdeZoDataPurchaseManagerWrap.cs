/*
 * Exposes IxdeZo.Data.PurchaseManager to Lua through XLua. The bindings cover seven instance
 * methods, a read-only PurchaseValue, and ProductDic, which Lua can both read and replace.
 * __Register fills the object and class tables, and the class table's call goes to
 * __CreateInstance. Every callback takes the target object from stack slot 1 and converts its
 * other arguments from slot 2 before calling the C# member. Void methods return 0 results, while
 * GetProductID and the getters push one. Exceptions inside the try blocks become Lua errors with
 * the exception text. The wrapper does not decide the order of the Init and Load calls; the Lua
 * caller does.
 */
using System;
using XLua;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class IxdeZoDataPurchaseManagerWrap 
    {
		public IxdeZoDataPurchaseManagerWrap()
		{
		}
        
		/// <summary>
		/// Registers this type's members on one Lua state and must run before Lua touches the type.
		/// The method, getter and setter names registered here are the names Lua code uses.
		/// </summary>
		public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The counts are 0 metamethods, 7 methods, 2 getters, 1 setter. They must match the
            // RegisterFunc calls below: 7 METHOD_IDX, 2 GETTER_IDX, 1 SETTER_IDX.
            Utils.BeginObjectRegister(typeof(IxdeZo.Data.PurchaseManager), L, translator, 0, 7, 2, 1, -1);
			
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "InitLocalData", _m_InitLocalData);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "InitEventListener", _m_InitEventListener);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "HandleLoginOrRefreshEvent", _m_HandleLoginOrRefreshEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetPurchaseValue", _m_SetPurchaseValue);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoadPurchaseServerData", _m_LoadPurchaseServerData);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "RefreshStorePrice", _m_RefreshStorePrice);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetProductID", _m_GetProductID);
			
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "PurchaseValue", _g_get_PurchaseValue);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ProductDic", _g_get_ProductDic);
            
			// ProductDic is the only member with a setter; PurchaseValue has only a getter, so it
			// is read-only from Lua.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "ProductDic", _s_set_ProductDic);
            
			
			Utils.EndObjectRegister(typeof(IxdeZo.Data.PurchaseManager), L, translator, null, null, null, null, null);

            // One class field, UnderlyingSystemType, and no static accessors, so the class table
            // offers construction and the type object.
            Utils.BeginClassRegister(typeof(IxdeZo.Data.PurchaseManager), L, __CreateInstance, 1, 0, 0);
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(IxdeZo.Data.PurchaseManager));
			
			
            Utils.EndClassRegister(typeof(IxdeZo.Data.PurchaseManager), L, translator);
        }

        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Exactly one stack value means the call passed no constructor arguments, matching
                // the parameterless constructor. Any other count gives the invalid-arguments
                // error.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    IxdeZo.Data.PurchaseManager gen_ret = new IxdeZo.Data.PurchaseManager();
					translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to IxdeZo.Data.PurchaseManager constructor!");
            
        }
        
		
        
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_InitLocalData(RealStatePtr L)
        {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // The instance comes from slot 1, so Lua must call these with colon syntax, for
                // example mgr:InitLocalData().
                IxdeZo.Data.PurchaseManager gen_to_be_invoked = (IxdeZo.Data.PurchaseManager)translator.FastGetCSObj(L, 1);
            try {
            
            
                
                {
                    
                    gen_to_be_invoked.InitLocalData(  );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_InitEventListener(RealStatePtr L)
        {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                IxdeZo.Data.PurchaseManager gen_to_be_invoked = (IxdeZo.Data.PurchaseManager)translator.FastGetCSObj(L, 1);
            try {
            
            
                
                {
                    
                    gen_to_be_invoked.InitEventListener(  );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_HandleLoginOrRefreshEvent(RealStatePtr L)
        {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                IxdeZo.Data.PurchaseManager gen_to_be_invoked = (IxdeZo.Data.PurchaseManager)translator.FastGetCSObj(L, 1);
            try {
            
            
            
                // The Lua value in slot 2 is converted by the translator to a LitJson.JsonData
                // before the call.
                LitJson.JsonData _data = (LitJson.JsonData)translator.GetObject(L, 2, typeof(LitJson.JsonData));
                
                {
                    
                    gen_to_be_invoked.HandleLoginOrRefreshEvent( _data );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetPurchaseValue(RealStatePtr L)
        {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                IxdeZo.Data.PurchaseManager gen_to_be_invoked = (IxdeZo.Data.PurchaseManager)translator.FastGetCSObj(L, 1);
            try {
            
            
            
                // lua_tonumber yields a double, which is narrowed to float. A value such as 4.99
                // becomes the nearest float, and a Lua value that is not a number reads as 0.
                float val = (float)LuaAPI.lua_tonumber(L, 2);
                
                {
                    
                    // Lua reads the result back through the PurchaseValue getter, not from this
                    // call, which returns no values.
                    gen_to_be_invoked.SetPurchaseValue( val );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_LoadPurchaseServerData(RealStatePtr L)
        {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                IxdeZo.Data.PurchaseManager gen_to_be_invoked = (IxdeZo.Data.PurchaseManager)translator.FastGetCSObj(L, 1);
            try {
            
            
            
                // Same conversion as in HandleLoginOrRefreshEvent: slot 2 is turned into a
                // JsonData for the C# method.
                LitJson.JsonData _data = (LitJson.JsonData)translator.GetObject(L, 2, typeof(LitJson.JsonData));
                
                {
                    
                    gen_to_be_invoked.LoadPurchaseServerData( _data );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_RefreshStorePrice(RealStatePtr L)
        {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                IxdeZo.Data.PurchaseManager gen_to_be_invoked = (IxdeZo.Data.PurchaseManager)translator.FastGetCSObj(L, 1);
            try {
            
            
            
                // The product id string is read from slot 2 and passed unchanged to
                // RefreshStorePrice.
                string restoredProductId = LuaAPI.lua_tostring(L, 2);
                
                {
                    
                    gen_to_be_invoked.RefreshStorePrice( restoredProductId );
                    
                    
                    
                    return 0;
                }
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetProductID(RealStatePtr L)
        {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                IxdeZo.Data.PurchaseManager gen_to_be_invoked = (IxdeZo.Data.PurchaseManager)translator.FastGetCSObj(L, 1);
            try {
            
            
            
                string _destination = LuaAPI.lua_tostring(L, 2);
                
                    // The string GetProductID returns is pushed as the single Lua result, which is
                    // why this method returns 1 instead of 0.
                    string gen_ret = gen_to_be_invoked.GetProductID( _destination );
                    LuaAPI.lua_pushstring(L, gen_ret);
                    
                    
                    
                    return 1;
                
                
            }
            catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_PurchaseValue(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                IxdeZo.Data.PurchaseManager gen_to_be_invoked = (IxdeZo.Data.PurchaseManager)translator.FastGetCSObj(L, 1);
                // translator.Push chooses the Lua representation from the value's runtime type,
                // unlike the typed push calls used for plain numbers.
                translator.Push(L, gen_to_be_invoked.PurchaseValue);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ProductDic(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                IxdeZo.Data.PurchaseManager gen_to_be_invoked = (IxdeZo.Data.PurchaseManager)translator.FastGetCSObj(L, 1);
                // The dictionary maps string keys to PurchaseInfo and is handed to the translator
                // to push as one value.
                translator.Push(L, gen_to_be_invoked.ProductDic);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        
        
        
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ProductDic(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
            try {
                IxdeZo.Data.PurchaseManager gen_to_be_invoked = (IxdeZo.Data.PurchaseManager)translator.FastGetCSObj(L, 1);
                // The new value in slot 2 is converted to a Dictionary of string to PurchaseInfo
                // and assigned over the existing ProductDic.
                gen_to_be_invoked.ProductDic = (System.Collections.Generic.Dictionary<string, IxdeZo.Data.PurchaseInfo>)translator.GetObject(L, 2, typeof(System.Collections.Generic.Dictionary<string, IxdeZo.Data.PurchaseInfo>));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // A setter leaves nothing on the stack, so it returns 0.
            return 0;
        }
		
		
    }
}
