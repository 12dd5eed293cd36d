/*
 * Binds a ranking popup class to Lua through xLua. The binding covers eight instance methods, one
 * boolean field exposed as a getter and setter pair, and a parameterless constructor. __Register
 * installs every callback on the Lua state. At call time each callback resolves the translator for
 * that state, reads the target instance from stack slot 1, converts the remaining slots to C#
 * values, and forwards the call. Exceptions thrown while converting or running are caught and
 * raised again in Lua as errors carrying the exception text.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class IxdeZoUIEDTotalRankPopupWrap 
    {
	
		public IxdeZoUIEDTotalRankPopupWrap() {}
		
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.UI.EDTotalRankPopup gen_to_be_invoked = (IxdeZo.UI.EDTotalRankPopup)translator.FastGetCSObj(L, 1);
            try {
                // Slot 2 is read as a string; under standard Lua rules, a number there converts to
                // its string form.
                string _type = LuaAPI.lua_tostring(L, 2);
                
                gen_to_be_invoked.Register( _type );
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Obsolete(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.UI.EDTotalRankPopup gen_to_be_invoked = (IxdeZo.UI.EDTotalRankPopup)translator.FastGetCSObj(L, 1);
            try {
                
                gen_to_be_invoked.Obsolete(  );
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_EventHandler(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.UI.EDTotalRankPopup gen_to_be_invoked = (IxdeZo.UI.EDTotalRankPopup)translator.FastGetCSObj(L, 1);
            try {
                // The key comes from slot 2 as a string, and the data comes from slot 3 as a
                // Hashtable.
                string _key = LuaAPI.lua_tostring(L, 2);
                System.Collections.Hashtable _data = (System.Collections.Hashtable)translator.GetObject(L, 3, typeof(System.Collections.Hashtable));
                
                // The handler receives the values in the same order they were read; it returns
                // nothing, so the callback returns 0.
                gen_to_be_invoked.EventHandler( _key, _data );
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadContent(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.UI.EDTotalRankPopup gen_to_be_invoked = (IxdeZo.UI.EDTotalRankPopup)translator.FastGetCSObj(L, 1);
            try {
                
                gen_to_be_invoked.LoadContent(  );
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnWindowOpen(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.UI.EDTotalRankPopup gen_to_be_invoked = (IxdeZo.UI.EDTotalRankPopup)translator.FastGetCSObj(L, 1);
            try {
                // Slot 2 becomes the Hashtable and slot 3 the window info, matching the parameter
                // order of OnWindowOpen.
                System.Collections.Hashtable _data = (System.Collections.Hashtable)translator.GetObject(L, 2, typeof(System.Collections.Hashtable));
                FensaVel.UI.MMUIWindowInfo _nWindowID = (FensaVel.UI.MMUIWindowInfo)translator.GetObject(L, 3, typeof(FensaVel.UI.MMUIWindowInfo));
                
                gen_to_be_invoked.OnWindowOpen( _data, _nWindowID );
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnInitialize(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.UI.EDTotalRankPopup gen_to_be_invoked = (IxdeZo.UI.EDTotalRankPopup)translator.FastGetCSObj(L, 1);
            try {
                
                gen_to_be_invoked.OnInitialize(  );
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnDestroy(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.UI.EDTotalRankPopup gen_to_be_invoked = (IxdeZo.UI.EDTotalRankPopup)translator.FastGetCSObj(L, 1);
            try {
                
                gen_to_be_invoked.OnDestroy(  );
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ChoosePage(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.UI.EDTotalRankPopup gen_to_be_invoked = (IxdeZo.UI.EDTotalRankPopup)translator.FastGetCSObj(L, 1);
            try {
                // Slot 2 is converted to a UnityEngine.GameObject and handed to ChoosePage as its
                // only argument.
                UnityEngine.GameObject _obj = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
                
                gen_to_be_invoked.ChoosePage( _obj );
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_isFromBattlePage(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Unlike in the method callbacks, the instance lookup sits inside the try, so a
                // failure there is also reported as a Lua error.
                IxdeZo.UI.EDTotalRankPopup gen_to_be_invoked = (IxdeZo.UI.EDTotalRankPopup)translator.FastGetCSObj(L, 1);
                // Pushes the field's value as a Lua boolean; the callback then returns 1 for that
                // single result.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.isFromBattlePage);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_isFromBattlePage(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.UI.EDTotalRankPopup gen_to_be_invoked = (IxdeZo.UI.EDTotalRankPopup)translator.FastGetCSObj(L, 1);
                // lua_toboolean follows Lua truthiness: nil and false store false, and every other
                // value, including the number 0, stores true.
                gen_to_be_invoked.isFromBattlePage = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // A setter pushes nothing, so it reports 0 results.
            return 0;
        }
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // Exactly one stack value means the class was called with no arguments; this
                // wrapper exposes only the parameterless constructor.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    IxdeZo.UI.EDTotalRankPopup gen_ret = new IxdeZo.UI.EDTotalRankPopup();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Any other argument count ends here with an error naming the type.
            return LuaAPI.luaL_error(L, "invalid arguments to IxdeZo.UI.EDTotalRankPopup constructor!");
            
        }
        
		
		
		
		
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(IxdeZo.UI.EDTotalRankPopup);
			// The counts are 0 metamethods, 8 methods, 1 getter and 1 setter, which match the
			// RegisterFunc calls that follow.
			Utils.BeginObjectRegister(type, L, translator, 0, 8, 1, 1, -1);
			
			
			
			
			
			
			// Methods go into the table at stack index -3, so Lua code calls them on an instance
			// with colon syntax, for example popup:ChoosePage(go).
			Utils.RegisterFunc(L, -3, "Register", _m_Register);
			Utils.RegisterFunc(L, -3, "Obsolete", _m_Obsolete);
			Utils.RegisterFunc(L, -3, "EventHandler", _m_EventHandler);
			Utils.RegisterFunc(L, -3, "LoadContent", _m_LoadContent);
			Utils.RegisterFunc(L, -3, "OnWindowOpen", _m_OnWindowOpen);
			Utils.RegisterFunc(L, -3, "OnInitialize", _m_OnInitialize);
			Utils.RegisterFunc(L, -3, "OnDestroy", _m_OnDestroy);
            Utils.RegisterFunc(L, -3, "ChoosePage", _m_ChoosePage);
			
			
			// The field gets separate entries in the getter and setter tables, so reading
			// popup.isFromBattlePage runs the getter callback and assigning to it runs the setter
			// callback.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "isFromBattlePage", _g_get_isFromBattlePage);
            
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "isFromBattlePage", _s_set_isFromBattlePage);
            
			Utils.EndObjectRegister(type, L, translator, null, null, 
			    null, null, null);

		    // The class table uses __CreateInstance as its constructor and holds 1 field,
		    // UnderlyingSystemType, which Lua can read to get the wrapped System.Type.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			Utils.RegisterObject(L, translator, -4, "UnderlyingSystemType", typeof(IxdeZo.UI.EDTotalRankPopup));
			
			
            
			
			
			
			// Completes the class table; after this, the type is usable from the Lua state that
			// was passed in.
			Utils.EndClassRegister(type, L, translator);
        }
    }
}
