using com.velrara.ui;
using UnityEngine;
using UnityEngine.UI;
using FensaVel.UI;
using FensaVel;
using FensaVel.Guider;
using FensaVel.UISerializeState;
using FensaVel.ResManager;
using FensaVel.EventID;
using FensaVel.ActorStateMachine;
using FensaVel.CameraNS;
using FensaVel.Sys;
using FensaVel.UISys;


namespace FensaVel.Guider
{
    /// <summary>
    /// Receives the StepInfo of the step that has ended.
    /// </summary>
    public delegate void StepEndDelegate(StepInfo step);
}
