// Stand-in for the store's billing service that the platform SDK hands a purchase to (the app
// store's in-app billing). Nothing can be paid on this desktop platform: each request is logged
// and answered "not paid", the way the SDK answers the game - a message with the SDK's JSON answer
// to a named object's method (Unity's UnitySendMessage), delivered on the main thread at the next
// frame.
using UnityEngine;

namespace Billing
{
    public static class BillingService
    {
        /// <summary>
        /// The SDK's answer to a purchase that was not paid: the payment was cancelled.
        /// </summary>
        public const string NotPaidAnswer = "{\"isSuccess\":false,\"des\":\"Payment cancelled\"}";

        /// <summary>
        /// Takes a purchase request and answers receiverObject's receiverMethod with NotPaidAnswer.
        /// </summary>
        public static void Pay(string receiverObject, string receiverMethod, string request)
        {
            Debug.Log("Billing: " + request + " -> not paid");
            Engine.Post(() =>
            {
                GameObject receiver = GameObject.Find(receiverObject);
                if (receiver != null)
                {
                    receiver.SendMessage(receiverMethod, NotPaidAnswer);
                }
            });
        }
    }
}
