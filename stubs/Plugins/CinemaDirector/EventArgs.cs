// Stand-in for Cinema Director's event arguments, carried by the project's CutsceneHandler and Shot...EventHandler delegates.
using System;

namespace CinemaDirector
{
	public class CutsceneEventArgs : EventArgs
	{
	}

	public class ShotEventArgs : EventArgs
	{
	}
}
