using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Remote
{
    /// <summary>
    /// Удаленная модель.
    /// </summary>
    public interface IRemoteModel : IModel, IStringRepresentable
    {
        /// <summary>
        /// Current load state; set it to Loading before a request starts.
        /// </summary>
        RemoteModelLoadState state { get; set; }
        
        /// <summary>
        /// Указать завершение загрузки.
        /// </summary>
        /// <param name="result"></param>
        void LoadFinished([NotNull] IResult result);

        /// <summary>
        /// Добавить подписку на завершение загрузки.
        /// </summary>
        void AddLoadDidComplete([NotNull] DidComplete<IRemoteModel> onLoadComplete);

        /// <summary>
        /// Удалить подписку на завершение загрузки.
        /// </summary>
        /// <param name="onLoadComplete"></param>
        void RemoveLoadDidComplete([NotNull] DidComplete<IRemoteModel> onLoadComplete);
    }
    
    /// <summary>
    /// Remote model with typed data; data is null until loading has succeeded.
    /// </summary>
    public interface IRemoteModel<out TData> : IRemoteModel
        where TData : class
    {
        /// <summary>
        /// Null while loading, after a failure, or before a load.
        /// </summary>
        [CanBeNull] 
        TData data { get; }
    }
}
