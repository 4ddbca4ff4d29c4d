namespace CinemaDirector
{
    /// <summary>
    /// The playback mode for a track group or track.
    /// </summary>
    public enum PlaybackMode
    {
        Disabled = 0x00000000,
        Runtime = 0x00000001,
        EditMode = 0x00000002,
        /// <summary>
        /// Bit flags: Runtime 1 combined with EditMode 2 gives 3.
        /// </summary>
        RuntimeAndEdit = 0x00000003
    }
}
