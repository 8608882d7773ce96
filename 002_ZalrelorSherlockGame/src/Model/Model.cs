/*
 * Binds the generic model base to IModel parents, with one constructor for a model without a
 * parent and one that forwards a required parent.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model
{
    /// <summary>
    /// Модель.
    /// </summary>
    public abstract class Model : Model<IModel>
    {
        protected Model()
        {
        }

        protected Model([NotNull] IModel parent)
            : base(parent)
        {
        }
    }
}
