/*
 * Marker component for a toggle's visual state; it only adds a readable ToString and has nothing
 * to release on dispose.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Control
{
    /// <summary>
    /// Визуальное отображение состояния тоггла.
    /// </summary>
    [UsedImplicitly]
    public class ToggleStateBehaviour : UIComponent, IToggleStateBehaviour
    {
        public override string ToString()
        {
            return $"{nameof(ToggleStateBehaviour)}{{name={name}}}";
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
