using UnityEngine;

namespace CinemaDirector
{
    /// <summary>
    /// Determines how a cutscene is started.
    /// </summary>
    public enum StartMethod
    {
        /// <summary>
        /// Start automatically.
        /// </summary>
        OnStart = 0,

        /// <summary>
        /// Start via Cutscene.Trigger method.
        /// </summary>
        OnTrigger,

        /// <summary>
        /// No automatic start method.
        /// </summary>
        None,
    }
}
