using com.velrara.ui;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using FensaVel.UI;
using com.game.EventID;
using com.game.Public.Confirm.Asset;
using com.game.UI;
using com.game.Utils;
using com.game.vo;
using FensaVel;
using FensaVel.Guider;
using FensaVel.EventID;
using FensaVel.Sys;
using FensaVel.UISys;
namespace FensaVel.Guider
{
    public interface IGuiderLogic
    {
        /// <summary>
        /// Read-only, so implementers decide when guidance may begin.
        /// </summary>
        bool IsReadyForGuider { get; }
    }
}
