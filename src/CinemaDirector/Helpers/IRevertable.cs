namespace CinemaDirector.Helpers
{
    /// <summary>
    /// Describes information and interaction for a class that is revertable.
    /// </summary>
    internal interface IRevertable
    {
        #region Public Properties

        /// <summary>
        /// The current state of the revert modes during editortime.
        /// </summary>
        RevertMode EditorRevertMode { get; set; }

        /// <summary>
        /// The current state of the revert modes during gametime.
        /// </summary>
        RevertMode RuntimeRevertMode { get; set; }

        #endregion Public Properties

        #region Public Functions

        /// <summary>
        /// Caches a state allowing this object to be restored to when the cutscenes ends.
        /// </summary>
        RevertInfo[] CacheState();

        #endregion Public Functions
    }
}
