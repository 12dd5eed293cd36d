/*
 * Two page kinds with fixed values, Normal as 0 and Daily as 1.
 */
using UnityEngine;
using FensaVel.UI;
using IxdeZo.UI;
using FensaVel;

namespace IxdeZo.UI
{
    public enum SevenPageType
    {
        Normal = 0,//当天，其他
        Daily = 1,//每日登陆
    }
}
