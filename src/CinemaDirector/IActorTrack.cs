/*
 * Contract for a track that is bound to a single actor, exposed as a Transform.
 */
using UnityEngine;

namespace CinemaDirector
{
    public interface IActorTrack
    {
        Transform Actor { get; }
    }
}
