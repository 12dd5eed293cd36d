using UnityEngine;
using UnityEngine.UI;
using FensaVel.UI;
using DG.Tweening;
using com.u3d.bases.display.controler;
using IxdeZo.UI;
using UnityEngine.EventSystems;
using FensaVel;

namespace IxdeZo.UI
{
    /// <summary>
    /// Normal is numbered zero, so an unset SevenPageType field reads as Normal.
    /// </summary>
    public enum SevenPageType
    {
        Normal = 0,//当天，其他
        Daily = 1,//每日登陆
    }
}
