namespace CinemaDirector
{
    /// <summary>
    /// An optimizable object that has a optimized replacement.
    /// </summary>
    internal interface IOptimizable
    {
        /// <summary>
        /// Whether the replacement object is able to be created.
        /// </summary>
        bool CanOptimize { get; set; }

        /// <summary>
        /// Create the replacement object.
        /// </summary>
        void Optimize();
    }
}
