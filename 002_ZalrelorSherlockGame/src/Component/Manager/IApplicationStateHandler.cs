namespace Zalrelor.Sherlock.Game.Component.Manager
{
    /// <summary>Обработчик состояний приложения.</summary>
    public interface IApplicationStateHandler
    {
        /// <summary>Перешло в фоновый режим.</summary>
        void OnApplicationBackground();

        /// <summary>Вернулось на передний план.</summary>
        void OnApplicationForeground();
    }
}
