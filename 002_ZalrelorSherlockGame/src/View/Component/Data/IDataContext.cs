namespace Zalrelor.Sherlock.Game.View.Component.Data
{
    /// <summary>
    /// Контекст, который группа данных передает своим рендерерам.
    /// </summary>
    public interface IDataContext
    {
    }
}
