namespace Zalrelor.Sherlock.Game.Model
{
    /// <summary>
    /// A bindable model with a typed parent.
    /// </summary>
    public interface IBindableModel<TParent> : IModel<TParent>, IBindableModel where TParent : IModel
    {
    }
}
