using Zalrelor.Sherlock.Game.Model.SceneSave;

namespace Zalrelor.Sherlock.Game.View
{
    /// <summary>
    /// Изометрическое представление, состояние которого сохраняется вместе со сценой.
    /// </summary>
    public interface IPersistentIsoView : IIsoView, IPersistentEntity
    {
    }
}
