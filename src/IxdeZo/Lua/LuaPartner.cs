/*
 * Glue between xLua and C#: LuaGenConfig lists extra types Lua may use and delegate types that C#
 * may call into Lua, and LuaCallExtension gives Lua helper methods for Hashtable, ObscuredInt and
 * LitJson data. UILuaBehavior is a UI window whose lifecycle hooks are forwarded to functions
 * under the Lua table named by UIKeyName. LuaWithMono lets Lua attach per-frame and destroy
 * callbacks to a GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using IxdeZo.Data;
using XLua;

namespace IxdeZo.Lua {
    public static class LuaGenConfig {
        [LuaCallCSharp(GenFlag.No)]
        public static List<Type> CustomLuaCallCS = new List<Type>() {
            typeof(UnityEngine.Component),
            typeof(UnityEngine.GameObject),
            typeof(UIWidget),
            typeof(UIButton),
            typeof(UITexture),
            typeof(UIEventListener),
            typeof(UIPanel),
            typeof(UILabel),
            typeof(UISprite),
            typeof(UIScrollView),
            typeof(SpringPanel),
            typeof(TweenPosition),
            typeof(TweenScale),
            typeof(Hashtable),
            typeof(ObscuredInt)
        };

        /// <summary>
        /// Delegate types that Lua functions can be converted to when C# calls into Lua.
        /// </summary>
        [CSharpCallLua]
        public static List<Type> CustomCSCallLua = new List<Type>() {
            typeof(Predicate<ChestTaskInfo>),
            typeof(Action)
        };
    }

    [LuaCallCSharp(GenFlag.No)]
    public static class LuaCallExtension {
        /// <summary>
        /// A missing key gives null, which Lua sees as nil; a null key makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public static object TryGetValue(this Hashtable hash, object key) {
            if (hash.ContainsKey(key)) {
                return hash[key];
            } else {
                return null;
            }
        }

        public static int ToInt(this ObscuredInt obsInt) {
            return (int)obsInt;
        }

        /// <summary>
        /// The receiver's value is not read: x:ToNewObscuredInt(5) gives an ObscuredInt holding 5,
        /// whatever x holds.
        /// </summary>
        public static ObscuredInt ToNewObscuredInt(this ObscuredInt obsInt, int newInt) {
            return (ObscuredInt)newInt;
        }

        public static string GetString(this LitJson.JsonData data, string key) {
            return data[key].ToString();
        }

        public static float GetFloat(this LitJson.JsonData data, string key) {
            return data[key].ToFloat();
        }

        public static int GetInt(this LitJson.JsonData data, string key) {
            return data[key].ToInt();
        }

        public static bool GetBoolean(this LitJson.JsonData data, string key) {
            return (bool)data[key];
        }
    }

    [LuaCallCSharp(GenFlag.No)]
    public class UILuaBehavior : FensaVel.UI.MMUIBaseWindow {
        /// <summary>
        /// Prefix of the Lua global path for the hooks; for example "BagWindow" makes
        /// GenerateDelegate look up "BagWindow.OnInit" and the others.
        /// </summary>
        public string UIKeyName;
        private UIVoidDelegate onInit;
        private UIVoidDelegate onClose;
        private UIVoidDelegate onDestroy;
        private UIVoidDelegate onUpdate;
        private UIOpenDelegate onOpen;
        /// <summary>
        /// True once GenerateDelegate has run since creation or since the last ClearLuaDelegate.
        /// </summary>
        private bool geneDelegate;

        public override void LoadContent() {
            base.LoadContent();
        }

        /// <summary>
        /// Always looks up the hooks again and runs the Lua OnInit.
        /// </summary>
        public override void OnInitialize() {
            base.OnInitialize();
            GenerateDelegate();
            if (onInit != null)
                onInit();
        }

        public override void OnWindowOpen(Hashtable hash, FensaVel.UI.MMUIWindowInfo windowInfoData) {
            base.OnWindowOpen(hash, windowInfoData);
            // After ClearLuaDelegate the hooks are looked up again and OnInit runs once more
            // before OnOpen.
            if (!geneDelegate) {
                GenerateDelegate();
                if (onInit != null)
                    onInit();
            }
            if (onOpen != null) {
                onOpen(hash, windowInfoData);
            }
        }

        public override void OnWindowClose(Hashtable hash) {
            base.OnWindowClose(hash);
            if (onClose != null) {
                onClose();
            }
        }

        /// <summary>
        /// Until the next GenerateDelegate, Update and the other hooks do nothing.
        /// </summary>
        public void ClearLuaDelegate() {
            onInit = null;
            onClose = null;
            onDestroy = null;
            onUpdate = null;
            onOpen = null;
            geneDelegate = false;
        }

        /// <summary>
        /// Each lookup happens now against the current Lua globals; a missing function leaves that
        /// delegate null, and its hook is then skipped.
        /// </summary>
        public void GenerateDelegate() {
            this.onInit = MonoSingleton<LuaBehavManager>.Instance.SharedLuaEnv.Global.GetInPath<UIVoidDelegate>(UIKeyName + ".OnInit");
            this.onClose = MonoSingleton<LuaBehavManager>.Instance.SharedLuaEnv.Global.GetInPath<UIVoidDelegate>(UIKeyName + ".OnClose");
            this.onDestroy = MonoSingleton<LuaBehavManager>.Instance.SharedLuaEnv.Global.GetInPath<UIVoidDelegate>(UIKeyName + ".OnDestroy");
            this.onUpdate = MonoSingleton<LuaBehavManager>.Instance.SharedLuaEnv.Global.GetInPath<UIVoidDelegate>(UIKeyName + ".OnUpdate");
            this.onOpen = MonoSingleton<LuaBehavManager>.Instance.SharedLuaEnv.Global.GetInPath<UIOpenDelegate>(UIKeyName + ".OnOpen");
            geneDelegate = true;
        }

        public override void OnDestroy() {
            base.OnDestroy();
            if (onDestroy != null) {
                onDestroy();
            }
        }

        /// <summary>
        /// Runs the Lua OnUpdate every frame while the component is enabled and the delegate is
        /// bound.
        /// </summary>
        void Update() {
            if (onUpdate != null) {
                onUpdate();
            }
        }

        [CSharpCallLua]
        public delegate void UIVoidDelegate();

        [CSharpCallLua]
        public delegate void UIOpenDelegate(Hashtable hash, FensaVel.UI.MMUIWindowInfo windowInfoData);
    }

    [LuaCallCSharp(GenFlag.No)]
    public class LuaWithMono : UnityEngine.MonoBehaviour {
        /// <summary>
        /// Assigned from Lua; a null field is skipped.
        /// </summary>
        public Action LuaOnUpdate;
        public Action LuaOnDestroy;

        void Update() {
            if (LuaOnUpdate != null) {
                LuaOnUpdate();
            }
        }

        void OnDestroy() {
            if (LuaOnDestroy != null) {
                LuaOnDestroy();
            }
        }
    }
}
