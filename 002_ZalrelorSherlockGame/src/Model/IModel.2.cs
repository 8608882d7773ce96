/*
 * Narrows the inherited parent to TParent, hiding the base property with new.
 */
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model
{
    public interface IModel<TParent> : IModel where TParent : IModel
    {
        [CanBeNull]
        new TParent parent { get; set; }
    }
}
