namespace CinemaDirector
{
    /// <summary>
    /// Specific genre of a track control by timeline and tracks types.
    /// </summary>
    public enum TimelineTrackGenre
    {
        ///<value>GlobalTrack is a Track held in the Timeline that is not associated with the any actor.</value>
        GlobalTrack, // Shown top level in the pane.

        ///<value>ActorTrack is a track associated with a specific actor.</value>
        ActorTrack,

        ///<value>MultiActorTrack is a track associated with multiple different actors.</value>
        MultiActorTrack,

        ///<value>CharacterTrack is a track grouping located with other ActorTracks which are associated via similarity in tags.</value>
        CharacterTrack,

        ///<value>ShotTrack</value>
        ShotTrack
    }
}
