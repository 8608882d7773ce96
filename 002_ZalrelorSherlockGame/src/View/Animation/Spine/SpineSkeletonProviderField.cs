/*
 * Serializable field type pairing SpineSkeletonProvider with its ISpineSkeletonProvider interface
 * through SerializableField.
 */
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    [System.Serializable]
    public class SpineSkeletonProviderField : SerializableField<SpineSkeletonProvider, ISpineSkeletonProvider> { }
}
