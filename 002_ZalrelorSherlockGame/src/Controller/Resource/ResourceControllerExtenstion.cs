using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Remote;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    /// <summary>
    /// Расширения для <see cref="IResourceController"/>.
    /// </summary>
    public static class ResourceControllerExtenstion
    {
        #region FilterNotLoaded

        /// <summary>
        /// Возвращает список моделей, которые еще не были загружены.
        /// </summary>
        /// <typeparam name="TModel">Тип модели.</typeparam>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="resourceController"/> is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="getAsset"/> is null.
        /// </exception>
        /// <returns>
        /// Список моделей, которые еще не были загружены.
        /// </returns>
        /// <param name="resourceController">Контроллер ресурсов.</param>
        /// <param name="modelList">Список моделей.</param>
        /// <param name="getAsset">Метод, возвращающий <see cref="IAsset"/> для модели.</param>
        [CanBeNull]
        public static IEnumerable<TModel> FilterNotLoaded<TModel>(
            [NotNull] this IResourceController resourceController,
            [CanBeNull] IEnumerable<TModel> modelList,
            [NotNull] Func<TModel, IAsset> getAsset)
                where TModel : class, IIconModel
        {
            if (resourceController == null)
            {
                throw new ArgumentNullException(nameof(resourceController));
            }

            if (getAsset == null)
            {
                throw new ArgumentNullException(nameof(getAsset));
            }

            if (modelList != null)
            {
                var notLoaded = new List<TModel>();

                foreach (var model in modelList)
                {
                    // This check may create a resource and store it on the model, so filtering
                    // also fills iconRes.
                    if (!IsResourceLoaded(resourceController, model, getAsset))
                    {
                        notLoaded.Add(model);
                    }
                }

                // An empty result is returned as null, so null means either no input or everything
                // already loaded.
                return notLoaded.Count <= 0 ? null : notLoaded;
            }

            return null;
        }

        /// <summary>
        /// Возвращает список моделей, которые еще не были загружены.
        /// </summary>
        /// <typeparam name="TModel">Тип модели.</typeparam>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="resourceController"/> is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="getAsset"/> is null.
        /// </exception>
        /// <returns>
        /// Список моделей, которые еще не были загружены.
        /// </returns>
        /// <param name="resourceController">Контроллер ресурсов.</param>
        /// <param name="modelList">Список моделей.</param>
        /// <param name="getAsset">Метод, возвращающий <see cref="IAsset"/> для модели.</param>
        [CanBeNull]
        public static IReadOnlyList<TModel> FilterNotLoaded<TModel>(
            [NotNull] this IResourceController resourceController,
            [CanBeNull] IReadOnlyList<TModel> modelList,
            [NotNull] Func<TModel, IAsset> getAsset)
                where TModel : class, IIconModel
        {
            if (resourceController == null)
            {
                throw new ArgumentNullException(nameof(resourceController));
            }

            if (getAsset == null)
            {
                throw new ArgumentNullException(nameof(getAsset));
            }

            if (modelList != null)
            {
                var notLoaded = new List<TModel>();

                foreach (var model in modelList)
                {
                    if (!IsResourceLoaded(resourceController, model, getAsset))
                    {
                        notLoaded.Add(model);
                    }
                }

                return notLoaded.Count <= 0 ? null : notLoaded;
            }

            return null;
        }

        #endregion

        #region IsResourceLoaded

        /// <summary>
        /// Возвращает признак, что ресурсы для указанной модели загружены.
        /// </summary>
        /// <returns>
        /// <c>true</c> если ресурсы для указанной модели загружены, иначе <c>false</c>.
        /// </returns>
        /// <param name="resourceController">Контроллер ресурсов.</param>
        /// <param name="model">Модель.</param>
        /// <param name="getAsset">Метод, возвращающий <see cref="IAsset"/> для модели.</param>
        /// <typeparam name="TModel">
        /// Тип модели.
        /// </typeparam>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="resourceController"/> is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="getAsset"/> is null.
        /// </exception>
        public static bool IsResourceLoaded<TModel>(
            [NotNull] this IResourceController resourceController,
            [CanBeNull] TModel model,
            [NotNull] Func<TModel, IAsset> getAsset)
                where TModel : class, IIconModel
        {
            if (resourceController == null)
            {
                throw new ArgumentNullException(nameof(resourceController));
            }

            if (getAsset == null)
            {
                throw new ArgumentNullException(nameof(getAsset));
            }

            if (model != null)
            {
                var iconRes = model.iconRes;
                IAsset iconAsset;

                if (iconRes == null)
                {
                    // The icon resource is created lazily and cached on the model so later checks
                    // skip getAsset.
                    iconAsset = getAsset(model);
                    iconRes = resourceController.GetResource<ISprite>(iconAsset);
                    model.iconRes = iconRes;
                }
                else
                {
                    // Falls back to getAsset when the cached resource has no asset.
                    iconAsset = iconRes.asset ?? getAsset(model);
                }

                // Goes through GetResource again, which throws if this asset is cached under a
                // type other than ISprite.
                return resourceController.IsResourceLoaded<ISprite>(iconAsset);
            }

            return false;
        }

        /// <summary>
        /// Возвращает признак, что ресурс загружен.
        /// </summary>
        /// <returns>
        /// <c>true</c> если ресурс загружен, иначе <c>false</c>.
        /// </returns>
        /// <param name="resourceController">Контроллер ресурсов.</param>
        /// <param name="resourceAsset">Ассет.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="resourceController"/> is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="resourceAsset"/> is null.
        /// </exception>
        /// <typeparam name="TResourceType">
        /// Тип ресурса.
        /// </typeparam>
        public static bool IsResourceLoaded<TResourceType>(
            [NotNull] this IResourceController resourceController,
            [NotNull] IAsset resourceAsset)
                where TResourceType : class
        {
            if (resourceController == null)
            {
                throw new ArgumentNullException(nameof(resourceController));
            }

            if (resourceAsset == null)
            {
                throw new ArgumentNullException(nameof(resourceAsset));
            }

            // GetResource creates and caches a resource when none exists, so even a negative check
            // adds a cache entry.
            var resource = resourceController.GetResource<TResourceType>(resourceAsset);
            return IsResourceLoaded(resource);
        }

        /// <summary>
        /// Возвращает признак, что ресурс загружен.
        /// </summary>
        /// <returns>
        /// <c>true</c> если ресурс загружен, иначе <c>false</c>.
        /// </returns>
        /// <param name="resource">Ресурс.</param>
        /// <typeparam name="TResourceType">
        /// Тип ресурса.
        /// </typeparam>
        public static bool IsResourceLoaded<TResourceType>([CanBeNull] this IResource<TResourceType> resource)
            where TResourceType : class
        {
            // The Loaded state alone is not enough; data must also be non-null.
            return resource != null
                && resource.state == RemoteModelLoadState.Loaded
                && resource.data != null;
        }

        #endregion

        #region Create resource loader

        /// <summary>
        /// Создает загрузчик, если ресурс еще не был загружен.
        /// </summary>
        /// <returns>
        /// Загрузчик. Может вернуть <c>null</c> если ресурс уже был загружен.
        /// </returns>
        /// <param name="resourceController">Контроллер ресурсов.</param>
        /// <param name="resourceAsset">Ассет.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="resourceController"/> is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="resourceAsset"/> is null.
        /// </exception>
        /// <typeparam name="TResourceType">
        /// Тип ресурса.
        /// </typeparam>
        [CanBeNull]
        public static ITask<IResource<TResourceType>> CreateResourceLoader<TResourceType>(
            [NotNull] this IResourceController resourceController,
            [NotNull] IAsset resourceAsset)
                where TResourceType : class
        {
            if (resourceController == null)
            {
                throw new ArgumentNullException(nameof(resourceController));
            }

            if (resourceAsset == null)
            {
                throw new ArgumentNullException(nameof(resourceAsset));
            }

            if (!IsResourceLoaded<TResourceType>(resourceController, resourceAsset))
            {
                // Returns a task for the shared cached resource; loaded resources give null and no
                // task.
                return resourceController.CreateLoadResource<TResourceType>(resourceAsset);
            }

            return null;
        }

        /// <summary>
        /// Создает загрузчик, если ресурс еще не был загружен.
        /// </summary>
        /// <returns>
        /// Загрузчик. Может вернуть <c>null</c> если ресурс уже был загружен.
        /// </returns>
        /// <param name="resourceController">Контроллер ресурсов.</param>
        /// <param name="resource">Ресурс.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="resourceController"/> is null.
        /// </exception>
        /// <typeparam name="TResourceType">
        /// Тип ресурса.
        /// </typeparam>
        [CanBeNull]
        public static ITask<IResource<TResourceType>> CreateResourceLoader<TResourceType>(
            [NotNull] this IResourceController resourceController,
            [CanBeNull] IResource<TResourceType> resource)
                where TResourceType : class
        {
            if (resourceController == null)
            {
                throw new ArgumentNullException(nameof(resourceController));
            }

            // A null resource gives null rather than throwing.
            if (resource != null && !IsResourceLoaded(resource))
            {
                // Loads by the resource's asset, so the cached entry for that asset is used, which
                // may not be this same object.
                return resourceController.CreateLoadResource<TResourceType>(resource.asset);
            }

            return null;
        }

        #endregion
    }
}
