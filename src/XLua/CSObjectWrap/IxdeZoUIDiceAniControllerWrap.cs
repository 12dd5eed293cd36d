/*
 * Exposes a UI dice-animation controller to Lua through xLua. __Register builds the instance
 * method table and the class table for one Lua state. Each static callback it installs converts
 * Lua stack values into C# arguments, calls the matching instance method, and turns any C#
 * exception into a Lua error. Stack slot 1 holds the target object, so every method callback reads
 * its own arguments from slot 2 upward.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua.CSObjectWrap
{
    public class IxdeZoUIDiceAniControllerWrap 
    {
	
		public IxdeZoUIDiceAniControllerWrap() {}
		
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_PerformSingleAni(System.IntPtr L)
        {
            // The translator is looked up on each call from the Lua state pointer, so the callback
            // works against whichever state invoked it; slot 1 is the Lua-side self, cast back to
            // the controller.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.UI.DiceAniController gen_to_be_invoked = (IxdeZo.UI.DiceAniController)translator.FastGetCSObj(L, 1);
            try {
                // Slot 2 is read as the die value, and the Lua function in slot 3 is turned into a
                // C# Action delegate that is handed to the controller.
                int _diceVal = LuaAPI.xlua_tointeger(L, 2);
                System.Action _callback = translator.GetDelegate<System.Action>(L, 3);
                
                gen_to_be_invoked.PerformSingleAni( _diceVal, _callback );
                
                // Returning 0 tells Lua that no results were pushed, since the C# method returns
                // nothing.
                return 0;
            } catch(System.Exception gen_e) {
                // An exception from argument conversion or from the call itself is raised in Lua
                // as an error whose message holds the exception text.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_PerformTenAni(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.UI.DiceAniController gen_to_be_invoked = (IxdeZo.UI.DiceAniController)translator.FastGetCSObj(L, 1);
            try {
                // Slot 2 is converted by the translator to an int array, and slot 3 becomes the
                // Action delegate, as in the single-die callback.
                int[] _diceVals =  (int[])translator.GetObject(L, 2, typeof(int[]));
                System.Action _callback = translator.GetDelegate<System.Action>(L, 3);
                
                gen_to_be_invoked.PerformTenAni( _diceVals, _callback );
                
                return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowSpecialDice(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.UI.DiceAniController gen_to_be_invoked = (IxdeZo.UI.DiceAniController)translator.FastGetCSObj(L, 1);
            try {
                
                gen_to_be_invoked.ShowSpecialDice(  );
                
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
                // When the class is called as a constructor, the stack holds only the class table,
                // so a count of exactly 1 means a call with no arguments; any other count falls
                // through to the invalid-arguments error.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    IxdeZo.UI.DiceAniController gen_ret = new IxdeZo.UI.DiceAniController();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to IxdeZo.UI.DiceAniController constructor!");
            
        }
        
		
		
		
		
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(IxdeZo.UI.DiceAniController);
			// The counts must match the registrations that follow: 0 metamethods, 3 methods, and
			// no getters or setters.
			Utils.BeginObjectRegister(type, L, translator, 0, 3, 0, 0, -1);
			
			
			
			
			
			
			Utils.RegisterFunc(L, -3, "PerformSingleAni", _m_PerformSingleAni);
			Utils.RegisterFunc(L, -3, "PerformTenAni", _m_PerformTenAni);
            Utils.RegisterFunc(L, -3, "ShowSpecialDice", _m_ShowSpecialDice);
            
            
            
			Utils.EndObjectRegister(type, L, translator, null, null, 
			    null, null, null);

		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			Utils.RegisterObject(L, translator, -4, "UnderlyingSystemType", typeof(IxdeZo.UI.DiceAniController));
			
			
            
			
			
			
			Utils.EndClassRegister(type, L, translator);
        }
    }
}
