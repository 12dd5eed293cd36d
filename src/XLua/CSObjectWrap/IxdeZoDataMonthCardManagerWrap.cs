/*
 * Lets Lua scripts create and drive a MonthCardManager through static callbacks that xLua calls
 * with a raw Lua state pointer. __Register fills the object's method, getter and setter tables and
 * installs __CreateInstance as the class constructor, so it has to run on a state before scripts
 * can reach these members. At call time, each callback finds the ObjectTranslator for that state,
 * takes the manager from stack slot 1 and forwards to the matching member. Results go back as
 * values pushed on the Lua stack, and the returned int tells Lua how many there are. The wrapper
 * keeps no state of its own; the per-state translator carries object identity between calls.
 */
using System;
using XLua;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;


namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Exposes IxdeZo.Data.MonthCardManager to Lua: ten instance methods, fifteen readable and
    /// fourteen writable members, and a constructor taking no arguments. Every callback turns a C#
    /// exception into a Lua error rather than letting it escape.
    /// </summary>
    public class IxdeZoDataMonthCardManagerWrap
    {
		/// <summary>
		/// Has an empty body; every binding below is static, so none of them depends on an instance
		/// of this wrapper.
		/// </summary>
		public IxdeZoDataMonthCardManagerWrap()
		{
		}
		
        /// <summary>
        /// Runs once per Lua state. The object-side block (Begin/RegisterFunc/End) and the
        /// class-side block (Begin/RegisterObject/End) are each bracketed, so new entries belong
        /// between the matching Begin and End calls.
        /// </summary>
        public static void __Register(IntPtr L)
        {
			// Finds the translator that belongs to this Lua state, so every registration below is
			// made against that state and not some other one.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// The counts 10, 15 and 14 match the method, getter and setter RegisterFunc calls that
			// follow, so they should stay in step when a member is added or removed. There is one
			// more getter than setter because CurrentUserType is registered only for reading.
			Utils.BeginObjectRegister(typeof(IxdeZo.Data.MonthCardManager), L, translator, 0, 10, 15, 14);
			
			
			// Entries under METHOD_IDX are meant for colon calls such as mgr:InitEventListener().
			// Lua's colon syntax puts mgr in stack slot 1, which is where each _m_ callback reads
			// the manager from.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "InitEventListener", _m_InitEventListener);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "InitNewHeroData", _m_InitNewHeroData);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "InitLocalData", _m_InitLocalData);
			// This method, GetTodayMonthCardReward and GetTodayUltraCardReward are the three that
			// read a second argument from slot 2. The other seven methods use only the object in
			// slot 1.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "HandleLoginOrRefreshEvent", _m_HandleLoginOrRefreshEvent);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "StartPurchaseMonthCard", _m_StartPurchaseMonthCard);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "StartGetTodayMonthCard", _m_StartGetTodayMonthCard);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "StartGetTodayUltraCard", _m_StartGetTodayUltraCard);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetTodayMonthCardReward", _m_GetTodayMonthCardReward);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetTodayUltraCardReward", _m_GetTodayUltraCardReward);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "StartPurchaseUltraCard", _m_StartPurchaseUltraCard);
			
			// Reading a field such as mgr.IsMonthCardUser in Lua dispatches to the GETTER_IDX
			// callback with mgr in slot 1, and that callback leaves exactly one value on the
			// stack.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsMonthCardUser", _g_get_IsMonthCardUser);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsUltraCardUser", _g_get_IsUltraCardUser);
			// CurrentUserType appears here but has no SETTER_IDX entry below, so Lua scripts can
			// read it but never assign it through this wrapper.
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "CurrentUserType", _g_get_CurrentUserType);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "HasTodayMonthCardGet", _g_get_HasTodayMonthCardGet);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "HasTodayUltraCardGet", _g_get_HasTodayUltraCardGet);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "IsCardOpen", _g_get_IsCardOpen);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "MonthCardEndDate", _g_get_MonthCardEndDate);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "MonthCardDailyReawrd", _g_get_MonthCardDailyReawrd);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "UltraCardDailyReward", _g_get_UltraCardDailyReward);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "MonthCardPurchaseInfo", _g_get_MonthCardPurchaseInfo);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "UltraCardPurchaseInfo", _g_get_UltraCardPurchaseInfo);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "price_monthCard", _g_get_price_monthCard);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "price_ultraCard", _g_get_price_ultraCard);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "currency_monthCard", _g_get_currency_monthCard);
			Utils.RegisterFunc(L, Utils.GETTER_IDX, "currency_ultraCard", _g_get_currency_ultraCard);
			
			// An assignment such as mgr.IsMonthCardUser = v dispatches to the SETTER_IDX callback
			// with mgr in slot 1 and v in slot 2. The callback converts slot 2 to the member's C#
			// type before it stores the value.
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsMonthCardUser", _s_set_IsMonthCardUser);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsUltraCardUser", _s_set_IsUltraCardUser);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "HasTodayMonthCardGet", _s_set_HasTodayMonthCardGet);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "HasTodayUltraCardGet", _s_set_HasTodayUltraCardGet);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "IsCardOpen", _s_set_IsCardOpen);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "MonthCardEndDate", _s_set_MonthCardEndDate);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "MonthCardDailyReawrd", _s_set_MonthCardDailyReawrd);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "UltraCardDailyReward", _s_set_UltraCardDailyReward);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "MonthCardPurchaseInfo", _s_set_MonthCardPurchaseInfo);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "UltraCardPurchaseInfo", _s_set_UltraCardPurchaseInfo);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "price_monthCard", _s_set_price_monthCard);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "price_ultraCard", _s_set_price_ultraCard);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "currency_monthCard", _s_set_currency_monthCard);
			Utils.RegisterFunc(L, Utils.SETTER_IDX, "currency_ultraCard", _s_set_currency_ultraCard);
            
			// Closes the object registration begun above, so it has to come after the last method,
			// getter and setter entry has been added.
			Utils.EndObjectRegister(typeof(IxdeZo.Data.MonthCardManager), L, translator, null, null, null, null, null);

            // Installs __CreateInstance as what runs when Lua calls the class. The count 1
            // corresponds to the single class-level entry registered next, and there are no static
            // getters or setters.
            Utils.BeginClassRegister(typeof(IxdeZo.Data.MonthCardManager), L, __CreateInstance, 1, 0, 0);
			// Puts the managed Type object on the class table under UnderlyingSystemType. It is
			// the only class-level field registered.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "UnderlyingSystemType", typeof(IxdeZo.Data.MonthCardManager));
			
			
			// Ends the class-side block opened by BeginClassRegister; nothing may be added to the
			// class table after this call.
			Utils.EndClassRegister(typeof(IxdeZo.Data.MonthCardManager), L, translator);
        }

		/// <summary>
		/// Builds a new manager only when the stack holds exactly one value, meaning no constructor
		/// arguments are passed. Any other stack height goes to the invalid-arguments error.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(IntPtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			try {
				// A call with an extra argument leaves two values on the stack, so this test fails
				// and control skips to the invalid-arguments error at the end instead of
				// constructing anything.
				if(LuaAPI.lua_gettop(L) == 1)
				{
					
					IxdeZo.Data.MonthCardManager gen_ret = new IxdeZo.Data.MonthCardManager();
					// The translator takes the new object and gives Lua a reference to it. The
					// return of 1 tells Lua that one result, the new manager, is on the stack.
					translator.Push(L, gen_ret);
					return 1;
				}
			}
			catch(System.Exception gen_e) {
				// The message includes the exception's ToString output, which carries its type,
				// message and stack trace, so the Lua error shows where the constructor failed in
				// C#.
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
			// Reached only when the argument-count test fails, since the successful path has
			// already returned.
			return LuaAPI.luaL_error(L, "invalid arguments to IxdeZo.Data.MonthCardManager constructor!");
            
        }
		
		
		
		
		/// <summary>
		/// Forwards mgr:InitEventListener() to the manager. It pushes nothing, so the Lua call
		/// yields no values.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		static int _m_InitEventListener(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    // Reads the target from slot 1 and casts it to MonthCardManager. The call relies on
		    // colon syntax or an explicit first argument to put a manager there.
		    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
            try {
                
			    {
				    
				    // Any exception thrown inside InitEventListener is caught below and turned
				    // into a Lua error.
				    gen_to_be_invoked.InitEventListener(  );
                    
                    
                    
				    
				    
                    // Returns 0 because the C# method is void, so no values were pushed for Lua.
                    return 0;
			    }
			    
            } catch (System.Exception gen_e) {
                // Raises a Lua error that carries the full exception text, so a failure surfaces
                // as a script error at the call site.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Forwards mgr:InitNewHeroData() to the manager. It takes no Lua arguments beyond the
		/// object and returns no values.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		static int _m_InitNewHeroData(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
            try {
                
			    {
				    
				    // Exceptions from InitNewHeroData are caught by the handler below and reported
				    // as Lua errors.
				    gen_to_be_invoked.InitNewHeroData(  );
                    
                    
                    
				    
				    
                    return 0;
			    }
			    
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Forwards mgr:InitLocalData() to the manager. It reads only slot 1 and pushes nothing.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		static int _m_InitLocalData(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
            try {
                
			    {
				    
				    // Exceptions from InitLocalData are caught by the handler below and reported
				    // as Lua errors.
				    gen_to_be_invoked.InitLocalData(  );
                    
                    
                    
				    
				    
                    return 0;
			    }
			    
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Forwards mgr:HandleLoginOrRefreshEvent(data) to the manager. The manager comes from slot
		/// 1 and the JSON payload from slot 2.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		static int _m_HandleLoginOrRefreshEvent(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
            try {
                
			    {
				    // For mgr:HandleLoginOrRefreshEvent(data), data sits in slot 2. The translator
				    // fetches it as LitJson.JsonData, and the cast fails if the object there is of
				    // another type, which the catch then reports.
				    LitJson.JsonData _data = (LitJson.JsonData)translator.GetObject(L, 2, typeof(LitJson.JsonData));
				    
				    // The converted JsonData goes straight to the manager; the wrapper does no
				    // checks on its content.
				    gen_to_be_invoked.HandleLoginOrRefreshEvent( _data );
                    
                    
                    
				    
				    
                    return 0;
			    }
			    
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Forwards mgr:StartPurchaseMonthCard() to the manager, with no arguments beyond the
		/// object and no return values.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		static int _m_StartPurchaseMonthCard(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
            try {
                
			    {
				    
				    // Exceptions from StartPurchaseMonthCard are caught by the handler below and
				    // reported as Lua errors.
				    gen_to_be_invoked.StartPurchaseMonthCard(  );
                    
                    
                    
				    
				    
                    return 0;
			    }
			    
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Forwards mgr:StartGetTodayMonthCard() to the manager, with no arguments beyond the
		/// object and no return values.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		static int _m_StartGetTodayMonthCard(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
            try {
                
			    {
				    
				    gen_to_be_invoked.StartGetTodayMonthCard(  );
                    
                    
                    
				    
				    
                    return 0;
			    }
			    
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Forwards mgr:StartGetTodayUltraCard() to the manager, with no arguments beyond the
		/// object and no return values.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		static int _m_StartGetTodayUltraCard(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
            try {
                
			    {
				    
				    gen_to_be_invoked.StartGetTodayUltraCard(  );
                    
                    
                    
				    
				    
                    return 0;
			    }
			    
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Forwards mgr:GetTodayMonthCardReward(data) to the manager. It reads slot 2 as JsonData
		/// the same way as HandleLoginOrRefreshEvent does.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		static int _m_GetTodayMonthCardReward(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
            try {
                
			    {
				    // The argument in slot 2 is fetched through the translator as the requested
				    // JsonData type and then cast. A cast failure ends in the catch below.
				    LitJson.JsonData _data = (LitJson.JsonData)translator.GetObject(L, 2, typeof(LitJson.JsonData));
				    
				    gen_to_be_invoked.GetTodayMonthCardReward( _data );
                    
                    
                    
				    
				    
                    return 0;
			    }
			    
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Forwards mgr:GetTodayUltraCardReward(data) to the manager, with the JsonData argument in
		/// slot 2.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		static int _m_GetTodayUltraCardReward(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
            try {
                
			    {
				    // Same slot 2 JsonData conversion as the month-card reward callback above.
				    LitJson.JsonData _data = (LitJson.JsonData)translator.GetObject(L, 2, typeof(LitJson.JsonData));
				    
				    gen_to_be_invoked.GetTodayUltraCardReward( _data );
                    
                    
                    
				    
				    
                    return 0;
			    }
			    
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		/// <summary>
		/// Forwards mgr:StartPurchaseUltraCard() to the manager, with no arguments beyond the
		/// object and no return values.
		/// </summary>
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
		static int _m_StartPurchaseUltraCard(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
		    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
            try {
                
			    {
				    
				    gen_to_be_invoked.StartPurchaseUltraCard(  );
                    
                    
                    
				    
				    
                    return 0;
			    }
			    
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// The getters all follow one pattern: read the member from the manager in slot 1, push it,
        /// and return 1. This one and the other boolean getters push a native Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsMonthCardUser(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                // lua_pushboolean maps C# true or false directly to the Lua booleans true or
                // false.
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsMonthCardUser);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only after the push succeeds; the error path has already left through
            // luaL_error.
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsUltraCardUser(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsUltraCardUser);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Reads CurrentUserType and returns it to Lua as one value. This member has no matching
        /// setter in this file.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_CurrentUserType(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                // This getter depends on the translator having a push method for
                // IxdeZo.Data.PrivilegeType; the enum is not sent through the general Push.
                translator.PushIxdeZoDataPrivilegeType(L, gen_to_be_invoked.CurrentUserType);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes HasTodayMonthCardGet as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_HasTodayMonthCardGet(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.HasTodayMonthCardGet);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes HasTodayUltraCardGet as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_HasTodayUltraCardGet(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.HasTodayUltraCardGet);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes IsCardOpen as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_IsCardOpen(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushboolean(L, gen_to_be_invoked.IsCardOpen);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// MonthCardEndDate is a System.DateTime, which has no native Lua form, so it goes through
        /// the translator's general Push rather than a LuaAPI primitive push.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_MonthCardEndDate(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.MonthCardEndDate);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Returns the MonthCardDailyReawrd list, under the member's own spelling, through the
        /// translator's general Push, the same path used for DateTime and CardPurchaseInfo.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_MonthCardDailyReawrd(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.MonthCardDailyReawrd);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Returns UltraCardDailyReward through the translator's general Push, like the month-card
        /// list above.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_UltraCardDailyReward(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.UltraCardDailyReward);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Returns MonthCardPurchaseInfo, a CardPurchaseInfo object, through the translator's
        /// general Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_MonthCardPurchaseInfo(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.MonthCardPurchaseInfo);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Returns UltraCardPurchaseInfo through the translator's general Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_UltraCardPurchaseInfo(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.UltraCardPurchaseInfo);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// The price and currency members are C# strings, so their getters push them with
        /// lua_pushstring and do not call the translator.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_price_monthCard(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.price_monthCard);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes price_ultraCard as a Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_price_ultraCard(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.price_ultraCard);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes currency_monthCard as a Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_currency_monthCard(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.currency_monthCard);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Pushes currency_ultraCard as a Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_currency_ultraCard(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.currency_ultraCard);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// The setters all follow one pattern: convert slot 2, assign it to the manager in slot 1,
        /// and return 0 because an assignment yields nothing to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IsMonthCardUser(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                // lua_toboolean follows Lua truthiness, where only nil and false give false. For
                // example, mgr.IsMonthCardUser = 0 stores true, and leaving the value nil stores
                // false.
                gen_to_be_invoked.IsMonthCardUser = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Returns 0 because an assignment leaves no values for Lua.
            return 0;
        }
        
        /// <summary>
        /// Stores slot 2 into IsUltraCardUser using the same Lua truthiness rule, where only nil
        /// and false become false.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IsUltraCardUser(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.IsUltraCardUser = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores slot 2 into HasTodayMonthCardGet using Lua truthiness, so any value other than
        /// nil or false becomes true.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_HasTodayMonthCardGet(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.HasTodayMonthCardGet = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores slot 2 into HasTodayUltraCardGet using Lua truthiness.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_HasTodayUltraCardGet(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.HasTodayUltraCardGet = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores slot 2 into IsCardOpen using Lua truthiness.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_IsCardOpen(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.IsCardOpen = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Converts slot 2 to a DateTime through the translator and then assigns it. It is the only
        /// setter that uses an out-parameter Get.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_MonthCardEndDate(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                // The translator fills gen_value from slot 2. A conversion failure that throws
                // ends in the catch below, and in that case MonthCardEndDate is not assigned.
                System.DateTime gen_value;translator.Get(L, 2, out gen_value);
				gen_to_be_invoked.MonthCardEndDate = gen_value;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces the MonthCardDailyReawrd list with the object in slot 2, after it is fetched as
        /// List&lt;CommonRewardData&gt; and cast to that type.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_MonthCardDailyReawrd(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                // The cast must succeed before the assignment happens, so a failed cast leaves the
                // old list in place and raises a Lua error.
                gen_to_be_invoked.MonthCardDailyReawrd = (System.Collections.Generic.List<IxdeZo.Data.CommonRewardData>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<IxdeZo.Data.CommonRewardData>));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces UltraCardDailyReward with the object in slot 2, using the same fetch-and-cast
        /// as the month-card list setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_UltraCardDailyReward(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.UltraCardDailyReward = (System.Collections.Generic.List<IxdeZo.Data.CommonRewardData>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<IxdeZo.Data.CommonRewardData>));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces MonthCardPurchaseInfo with the object in slot 2 after casting it to
        /// CardPurchaseInfo. A failed cast leaves the old value unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_MonthCardPurchaseInfo(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.MonthCardPurchaseInfo = (IxdeZo.Data.CardPurchaseInfo)translator.GetObject(L, 2, typeof(IxdeZo.Data.CardPurchaseInfo));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Replaces UltraCardPurchaseInfo with the object in slot 2 after casting it to
        /// CardPurchaseInfo.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_UltraCardPurchaseInfo(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.UltraCardPurchaseInfo = (IxdeZo.Data.CardPurchaseInfo)translator.GetObject(L, 2, typeof(IxdeZo.Data.CardPurchaseInfo));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// lua_tostring accepts Lua strings, and it also accepts numbers by converting them. For
        /// example, mgr.price_monthCard = 30 stores the string "30".
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_price_monthCard(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.price_monthCard = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores slot 2 into price_ultraCard as a string, with the same number-to-string
        /// conversion as price_monthCard.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_price_ultraCard(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.price_ultraCard = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores slot 2 into currency_monthCard as a string, read with lua_tostring.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_currency_monthCard(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.currency_monthCard = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Stores slot 2 into currency_ultraCard as a string, read with lua_tostring. It is the
        /// last setter counted in the 14 given to BeginObjectRegister.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_currency_ultraCard(System.IntPtr L)
        {
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
			    IxdeZo.Data.MonthCardManager gen_to_be_invoked = (IxdeZo.Data.MonthCardManager)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.currency_ultraCard = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
    }
}
