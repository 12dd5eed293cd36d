using System;
using System.Collections;
using UnityEngine;
using FensaVel;

namespace FensaVel
{
    /// <summary>
    /// XLua can bind Lua functions to this delegate. Arguments come old, new, key, but EventHandler
    /// takes the key first.
    /// </summary>
    [XLua.CSharpCallLua]
    public delegate void ValueChangeDelete(object oldValue, object newValue, string key);

    /// <summary>
    /// 可侦测改变事件
    /// </summary>
    public interface IValueChangeEvent
    {
        /// <summary>
        /// 改变事件
        /// </summary>
        event ValueChangeDelete ValueChangeEvent;

        /// <summary>
        /// 值发生改变时调用此方法
        /// </summary>
        void OnValueChange(object oldValue, object newValue, string key);
    }

    /// <summary>
    /// 可侦测改变事件监听
    /// </summary>
    public interface IValueChangeEventListener
    {
        /// <summary>
        /// 注册事件
        /// </summary>
        void Register(IValueChangeEvent valueChangeEvent);

        /// <summary>
        /// 解绑事件
        /// </summary>
        void UnRegister(IValueChangeEvent valueChangeEvent);

        /// <summary>
        /// 事件处理函数
        /// </summary>
        void EventHandler(string key, Hashtable hash);
    }

}
