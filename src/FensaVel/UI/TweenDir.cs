using com.velrara.ui;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UI.Utils;
using com.game.Public.Confirm;
using UI.ExtendScrollView;
using FensaVel;
using FensaVel.Log;
using FensaVel.EventID;
using com.game.Utils;
using UHUD;
using UnityEngine.Serialization;
using IxdeZo.UI;
using com.game.UI;
using FensaVel.CameraNS;
using FensaVel.Guider;
using FensaVel.Helper;
using FensaVel.UI;
using FensaVel.UISerializeState;
using FensaVel.UISys;
using FensaVel.Sys;
using DG.Tweening;
using com.u3d.bases.net_game_map.server_map;
using com.u3d.bases.loader;
using com.game.utils;
using FensaVel;
using FensaVel.UI;
using FensaVel.UISerializeState;

namespace FensaVel.UI
{
    public enum TweenDir
    {
        /// <summary>
        /// horizontal is 0, so it is the default. Its lowercase name differs from Vertical, so
        /// references and case-sensitive parsing must match it exactly.
        /// </summary>
        horizontal,
        Vertical,
    }
}
