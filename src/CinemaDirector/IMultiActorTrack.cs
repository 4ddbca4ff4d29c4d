/*
 * Contract for a track that drives several actors, exposed as a list of Transforms.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CinemaDirector
{
    public interface IMultiActorTrack
    {
        List<Transform> Actors { get; }
    }
}
