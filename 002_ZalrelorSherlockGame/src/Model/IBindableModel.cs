using System.ComponentModel;

namespace Zalrelor.Sherlock.Game.Model
{
    /// <summary>
    /// A model that reports changes of its properties. A null property name in the event means
    /// that every property may have changed.
    /// </summary>
    public interface IBindableModel : IModel, INotifyPropertyChanged
    {
    }
}
