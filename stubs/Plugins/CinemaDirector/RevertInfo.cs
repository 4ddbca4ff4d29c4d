// Stand-in for Cinema Director's RevertInfo, the cached state the project's IRevertable hands back.
namespace CinemaDirector
{
	public class RevertInfo
	{
	}
}
