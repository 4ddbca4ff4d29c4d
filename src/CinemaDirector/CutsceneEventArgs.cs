/*
 * Declares the handler signature for cutscene events, which takes the sender and a
 * CutsceneEventArgs.
 */
namespace CinemaDirector
{
    public delegate void CutsceneHandler(object sender, CutsceneEventArgs e);
}
