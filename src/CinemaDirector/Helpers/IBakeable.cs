namespace CinemaDirector.Helpers
{
    /// <summary>
    /// Describes a class that is able to recognize and bake portions into it.
    /// </summary>
    internal interface IBakeable
    {
        /// <summary>
        /// Bake the portions into the class
        /// </summary>
        void Bake();
    }
}
