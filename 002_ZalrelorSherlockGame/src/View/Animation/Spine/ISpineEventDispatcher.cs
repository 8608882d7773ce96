/*
 * Contract for forwarding a Spine animation event identified by a non-empty id.
 */
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    public interface ISpineEventDispatcher
    {
        void DispatchEvent([NotNull, NotEmpty] string eventId);
    }
}
