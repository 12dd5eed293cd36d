/*
 * Makes a popup window class callable from Lua through xLua. __Register publishes three instance
 * methods and a parameterless constructor. Each callback fetches the instance from stack slot 1,
 * converts any further slots to the C# parameter types, invokes the method, and converts
 * exceptions into Lua errors. OnWindowOpen is the only one of the three that takes arguments.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class IxdeZoUIDragonWishPopupWrap 
    {
	
		public IxdeZoUIDragonWishPopupWrap() {}
		
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnInitialize(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.UI.DragonWishPopup gen_to_be_invoked = (IxdeZo.UI.DragonWishPopup)translator.FastGetCSObj(L, 1);
            try {
                
                gen_to_be_invoked.OnInitialize(  );
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_LoadContent(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.UI.DragonWishPopup gen_to_be_invoked = (IxdeZo.UI.DragonWishPopup)translator.FastGetCSObj(L, 1);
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
            IxdeZo.UI.DragonWishPopup gen_to_be_invoked = (IxdeZo.UI.DragonWishPopup)translator.FastGetCSObj(L, 1);
            try {
                // Slots 2 and 3 are converted through the translator to a Hashtable and a window
                // info object, in that order, matching the C# parameter list.
                System.Collections.Hashtable _data = (System.Collections.Hashtable)translator.GetObject(L, 2, typeof(System.Collections.Hashtable));
                FensaVel.UI.MMUIWindowInfo _nWindowID = (FensaVel.UI.MMUIWindowInfo)translator.GetObject(L, 3, typeof(FensaVel.UI.MMUIWindowInfo));
                
                gen_to_be_invoked.OnWindowOpen( _data, _nWindowID );
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    // Calls the parameterless constructor directly and pushes the new object,
                    // returning 1 result to Lua.
                    IxdeZo.UI.DragonWishPopup gen_ret = new IxdeZo.UI.DragonWishPopup();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the stack count is not 1, meaning the Lua caller passed
            // constructor arguments, which this wrapper does not accept.
            return LuaAPI.luaL_error(L, "invalid arguments to IxdeZo.UI.DragonWishPopup constructor!");
            
        }
        
		
		
		
		
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(IxdeZo.UI.DragonWishPopup);
			// Opens instance registration with 0 metamethods, 3 methods, 0 getters and 0 setters,
			// which matches the three RegisterFunc calls below.
			Utils.BeginObjectRegister(type, L, translator, 0, 3, 0, 0, -1);
			
			
			
			
			
			
			// Index -3 addresses the method table that BeginObjectRegister left on the stack; each
			// name becomes callable from Lua as obj:Name(...), which puts obj in slot 1.
			Utils.RegisterFunc(L, -3, "OnInitialize", _m_OnInitialize);
			Utils.RegisterFunc(L, -3, "LoadContent", _m_LoadContent);
            Utils.RegisterFunc(L, -3, "OnWindowOpen", _m_OnWindowOpen);
            
            
            
			Utils.EndObjectRegister(type, L, translator, null, null, 
			    null, null, null);

		    // The class table gets __CreateInstance as its constructor and 1 class field, which is
		    // the UnderlyingSystemType entry registered next at index -4.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			Utils.RegisterObject(L, translator, -4, "UnderlyingSystemType", typeof(IxdeZo.UI.DragonWishPopup));
			
			
            
			
			
			
			// Finishes the class table that BeginClassRegister opened.
			Utils.EndClassRegister(type, L, translator);
        }
    }
}
