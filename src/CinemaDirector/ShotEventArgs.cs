/*
 * Handler signatures for the beginning and end of a shot, both taking the sender and a
 * ShotEventArgs.
 */
namespace CinemaDirector
{
    public delegate void ShotBeginsEventHandler(object sender, ShotEventArgs e);

    public delegate void ShotEndsEventHandler(object sender, ShotEventArgs e);
}
