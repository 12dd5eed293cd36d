/*
 * Declares a single read-only flag that implementers expose for guider readiness.
 */
using UnityEngine;
using FensaVel.UI;
using FensaVel;
using FensaVel.Guider;
namespace FensaVel.Guider
{
    public interface IGuiderLogic
    {
        bool IsReadyForGuider { get; }
    }
}
