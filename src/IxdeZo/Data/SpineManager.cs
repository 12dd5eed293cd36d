using System;
using System.Collections.Generic;

namespace IxdeZo.Data
{
    /// <summary>
    /// The Spine animations that wait for the one showing to close, run in turn.
    /// </summary>
    public class SpineManager : Singleton<SpineManager>
    {
        public Queue<Action> OpenSpineQueue = new Queue<Action>();
    }
}
