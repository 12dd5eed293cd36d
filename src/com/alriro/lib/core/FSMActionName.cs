/*
 * Lists four action names, Enter, Exit, Finally and Update, numbered 0 to 3.
 */
using com.alriro.lib.core;
using UnityEngine;

namespace com.alriro.lib.core
{
    /// <summary>
    /// 方法名
    /// </summary>
    public enum FSMActionName
    {
        Enter,
        Exit,
        Finally,
        Update
    }
}
