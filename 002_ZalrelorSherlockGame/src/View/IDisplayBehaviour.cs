/*
 * Adds to IBehaviour an active setter plus own and hierarchy-wide active-state reads.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View
{
    [PublicAPI]
    public interface IDisplayBehaviour : IBehaviour
    {
        bool isSelfActive { get; }
        bool isActiveInHierarchy { get; }

        void SetActive(bool value);
    }
}
