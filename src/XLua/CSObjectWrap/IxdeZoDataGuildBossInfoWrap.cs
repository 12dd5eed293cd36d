/*
 * Exposes IxdeZo.Data.GuildBossInfo to Lua through XLua. Lua gets a constructor that takes one
 * GuildBossData, one method GetGuildBoss that returns a MonsterInfo, thirteen members it can read
 * only, and FashionData, which it can both read and assign. Each callback takes the translator for
 * the state, reads the GuildBossInfo from slot 1 and any value from slot 2, and converts C#
 * exceptions caught in its try block into Lua errors. Each of the three prize slots is exposed as
 * three separate members. The prize type is pushed as a Lua string, the prize ID as an integer,
 * and the prize value through the translator's general Push.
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
    /// Keeps no fields. Every callback finds its translator from L when it runs.
    /// </summary>
    public class IxdeZoDataGuildBossInfoWrap 	
    {
        /// <summary>
        /// Must run before scripts in this Lua state touch GuildBossInfo members. RegisterFunc
        /// calls between a Begin and its End address the tables that Begin pushed by negative
        /// index.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The sizes passed here are 0 metamethods, 1 method, 14 getters and 1 setter. They
            // equal the RegisterFunc calls below and must change together with them.
            Utils.BeginObjectRegister(typeof(IxdeZo.Data.GuildBossInfo), L, translator, 0, 1, 14, 1, -1);
            
            // Index -3 is the method table, -2 the getter table and -1 the setter table.
            Utils.RegisterFunc(L, -3, "GetGuildBoss", _m_GetGuildBoss);
            
            // Getters are looked up by member name. Reading info.LevelID in Lua, for example, runs
            // _g_get_LevelID with info in slot 1.
            Utils.RegisterFunc(L, -2, "LevelID", _g_get_LevelID);
            Utils.RegisterFunc(L, -2, "BOSSID", _g_get_BOSSID);
            Utils.RegisterFunc(L, -2, "BOSSLevel", _g_get_BOSSLevel);
            // The prize members come in numbered triples, 1 to 3. Type, value and ID each have
            // their own getter and use different push calls, as described at each getter.
            Utils.RegisterFunc(L, -2, "PrizeType1", _g_get_PrizeType1);
            Utils.RegisterFunc(L, -2, "PrizeValue1", _g_get_PrizeValue1);
            Utils.RegisterFunc(L, -2, "PrizeID1", _g_get_PrizeID1);
            Utils.RegisterFunc(L, -2, "PrizeType2", _g_get_PrizeType2);
            Utils.RegisterFunc(L, -2, "PrizeValue2", _g_get_PrizeValue2);
            Utils.RegisterFunc(L, -2, "PrizeID2", _g_get_PrizeID2);
            Utils.RegisterFunc(L, -2, "PrizeType3", _g_get_PrizeType3);
            Utils.RegisterFunc(L, -2, "PrizeValue3", _g_get_PrizeValue3);
            Utils.RegisterFunc(L, -2, "PrizeID3", _g_get_PrizeID3);
            Utils.RegisterFunc(L, -2, "UltraID", _g_get_UltraID);
            Utils.RegisterFunc(L, -2, "FashionData", _g_get_FashionData);
            
            // FashionData is the only member with a setter. The other thirteen getters have no
            // matching setter entry.
            Utils.RegisterFunc(L, -1, "FashionData", _s_set_FashionData);
            
            Utils.EndObjectRegister(typeof(IxdeZo.Data.GuildBossInfo), L, translator, null, null, null, null, null);
            
            // The class table gets __CreateInstance as its constructor and one class field,
            // UnderlyingSystemType, at index -4.
            Utils.BeginClassRegister(typeof(IxdeZo.Data.GuildBossInfo), L, __CreateInstance, 1, 0, 0);
            
            Utils.RegisterObject(L, translator, -4, "UnderlyingSystemType", typeof(IxdeZo.Data.GuildBossInfo));
            
            Utils.EndClassRegister(typeof(IxdeZo.Data.GuildBossInfo), L, translator);
        }
		
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                // A constructor call GuildBossInfo(data) puts the class table in slot 1 and data
                // in slot 2, so the stack top must be exactly 2 and slot 2 must be assignable to
                // GuildBossData. For example, GuildBossInfo() gives a top of 1, and
                // GuildBossInfo(data, 3) gives a top of 3. Both fall through to the
                // invalid-arguments error, as does a slot 2 value that fails the Assignable check.
                if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<IxdeZo.Data.GuildBossData>(L, 2))
                {
                    // The Assignable check above has already accepted slot 2, so this conversion
                    // handles a value known to fit GuildBossData.
                    IxdeZo.Data.GuildBossData data = (IxdeZo.Data.GuildBossData)translator.GetObject(L, 2, typeof(IxdeZo.Data.GuildBossData));
                    
                    IxdeZo.Data.GuildBossInfo __cl_gen_ret = new IxdeZo.Data.GuildBossInfo(data);
                    // Push hands the new GuildBossInfo to Lua, and returning 1 reports that single
                    // result.
                    translator.Push(L, __cl_gen_ret);
                    
                    
                    return 1;
                }
                
            }
            catch(Exception __gen_e) {
                // The exception's ToString, with its type, message and stack trace, becomes the
                // Lua error text.
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to IxdeZo.Data.GuildBossInfo constructor!");
            
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_GetGuildBoss(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            IxdeZo.Data.GuildBossInfo __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBossInfo)translator.FastGetCSObj(L, 1);
            
        
            try {
                
                {
                    
                        IxdeZo.Data.MonsterInfo __cl_gen_ret = __cl_gen_to_be_invoked.GetGuildBoss(  );
                        translator.Push(L, __cl_gen_ret);
                    
                    
                    
                    return 1;
                }
                
            }
            catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            
        }
        
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_LevelID(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.Data.GuildBossInfo __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBossInfo)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, __cl_gen_to_be_invoked.LevelID);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_BOSSID(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.Data.GuildBossInfo __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBossInfo)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, __cl_gen_to_be_invoked.BOSSID);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_BOSSLevel(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.Data.GuildBossInfo __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBossInfo)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, __cl_gen_to_be_invoked.BOSSLevel);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PrizeType1(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.Data.GuildBossInfo __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBossInfo)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, __cl_gen_to_be_invoked.PrizeType1);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PrizeValue1(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.Data.GuildBossInfo __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBossInfo)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked.PrizeValue1);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PrizeID1(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.Data.GuildBossInfo __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBossInfo)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, __cl_gen_to_be_invoked.PrizeID1);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PrizeType2(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.Data.GuildBossInfo __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBossInfo)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, __cl_gen_to_be_invoked.PrizeType2);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PrizeValue2(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.Data.GuildBossInfo __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBossInfo)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked.PrizeValue2);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PrizeID2(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.Data.GuildBossInfo __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBossInfo)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, __cl_gen_to_be_invoked.PrizeID2);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PrizeType3(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.Data.GuildBossInfo __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBossInfo)translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, __cl_gen_to_be_invoked.PrizeType3);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PrizeValue3(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.Data.GuildBossInfo __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBossInfo)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked.PrizeValue3);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PrizeID3(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.Data.GuildBossInfo __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBossInfo)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, __cl_gen_to_be_invoked.PrizeID3);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_UltraID(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.Data.GuildBossInfo __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBossInfo)translator.FastGetCSObj(L, 1);
                LuaAPI.xlua_pushinteger(L, __cl_gen_to_be_invoked.UltraID);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_FashionData(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.Data.GuildBossInfo __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBossInfo)translator.FastGetCSObj(L, 1);
                translator.Push(L, __cl_gen_to_be_invoked.FashionData);
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_FashionData(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            try {
                IxdeZo.Data.GuildBossInfo __cl_gen_to_be_invoked = (IxdeZo.Data.GuildBossInfo)translator.FastGetCSObj(L, 1);
                __cl_gen_to_be_invoked.FashionData = (Dictionary<IxdeZo.Data.FashionPos, int>)translator.GetObject(L, 2, typeof(Dictionary<IxdeZo.Data.FashionPos, int>));
            } catch(Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
    }
}
