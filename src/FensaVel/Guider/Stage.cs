/*
 * Declares a void callback that receives one StepInfo per call.
 */
using UnityEngine;
using FensaVel.UI;
using FensaVel;
using FensaVel.Guider;


namespace FensaVel.Guider
{
    public delegate void StepEndDelegate(StepInfo step);
}
