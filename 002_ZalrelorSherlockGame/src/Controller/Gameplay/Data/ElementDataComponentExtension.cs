using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Data
{
    /// <summary>
    /// Lookups in the data components of a stored element.
    /// </summary>
    public static class ElementDataComponentExtension
    {
        /// <summary>
        /// The first component of exactly this type, or null; a null array has none.
        /// </summary>
        [CanBeNull]
        public static TComponent GetComponent<TComponent>([CanBeNull] this ElementDataComponent[] components)
            where TComponent : ElementDataComponent
        {
            if (components != null)
            {
                foreach (var component in components)
                {
                    if (component != null && component.GetType() == typeof(TComponent))
                        return (TComponent) component;
                }
            }

            return null;
        }
    }
}
