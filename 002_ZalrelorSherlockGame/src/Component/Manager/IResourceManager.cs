using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using UnityEngine;
using Zalrelor.Sherlock.Game.Controller.Resource;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
    /// <summary>Менеджер ресурсов.</summary>
    public interface IResourceManager
    {
        /// <summary>
        /// Загружает ресурс.
        /// </summary>
        /// <param name="path">Путь к ресурсу.</param>
        /// <typeparam name="TResourceType">Тип ресурса.</typeparam>
        /// <returns>Ресурс.</returns>
        TResourceType Load<TResourceType>([NotNull] string path) where TResourceType : Object;

        /// <summary>
        /// Загружает текстовый ресурс.
        /// </summary>
        /// <param name="path">Путь к ресурсу.</param>
        /// <returns>Текстовый ресурс.</returns>
        [CanBeNull]
        ITextAsset LoadTextAsset([NotNull] string path);
    }
}
