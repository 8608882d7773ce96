using Entitas;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
    /// <summary>Менеджер объектов.</summary>
    public interface IObjectManager
    {
        /// <summary>
        /// Создает игровой объект.
        /// </summary>
        /// <returns>Оболочка игрового объекта.</returns>
        IGameObject CreateGameObject();

        /// <summary>
        /// Копирует объект.
        /// </summary>
        /// <param name="original">Исходный объект.</param>
        /// <returns>Копия объекта.</returns>
        Object Instantiate(Object original);

        /// <summary>
        /// Копирует объект.
        /// </summary>
        /// <param name="original">Исходный объект.</param>
        /// <returns>Копия исходного объекта.</returns>
        TObjectType Instantiate<TObjectType>(TObjectType original) where TObjectType : Object;

        /// <summary>
        /// Создает объект.
        /// </summary>
        /// <typeparam name="TComponentType">Тип объекта.</typeparam>
        /// <param name="prefab">Префаб.</param>
        /// <param name="parentTransform">Трансформ-родитель.</param>
        /// <returns>Объект.</returns>
        [NotNull]
        TComponentType InstantiateObject<TComponentType>([NotNull] object prefab, [NotNull] object parentTransform) where TComponentType : class;

        /// <summary>
        /// Создает объект.
        /// </summary>
        /// <typeparam name="TComponentType">Тип объекта.</typeparam>
        /// <param name="prefab">Префаб.</param>
        /// <param name="parentTransform">Трансформ-родитель.</param>
        /// <returns>Объект.</returns>
        [NotNull]
        TComponentType Instantiate<TComponentType>([NotNull] Object prefab, [NotNull] object parentTransform)
            where TComponentType : class;

        /// <summary>
        /// Создает игровой объект.
        /// </summary>
        /// <param name="prefab">Префаб.</param>
        /// <param name="parentTransform">Трансформ-родитель.</param>
        /// <returns>Игровой объект.</returns>
        [NotNull]
        IGameObject InstantiatePrefab([NotNull] GameObject prefab, [NotNull] object parentTransform);

        /// <summary>
        /// Создает игровой объект в указанной позиции из префаба.
        /// </summary>
        /// <param name="prefab">Префаб.</param>
        /// <param name="parentTransform">Трансформ-родитель.</param>
        /// <param name="position">Позиция.</param>
        /// <returns>Игровой объект.</returns>
        [NotNull]
        IGameObject InstantiatePrefab([NotNull] GameObject prefab, [NotNull] object parentTransform,
            Vector3 position);

        /// <summary>
        /// Создает игровой объект.
        /// </summary>
        /// <typeparam name="TComponentType">Тип объекта.</typeparam>
        /// <param name="prefab">Префаб.</param>
        /// <param name="parentTransform">Трансформ-родитель.</param>
        /// <returns>Игровой объект.</returns>
        [NotNull]
        IGameObject<TComponentType> InstantiatePrefab<TComponentType>(
            [NotNull] GameObject prefab, [NotNull] object parentTransform) where TComponentType : class;

        /// <summary>
        /// Указывает, что игровой объект не нужно уничтожать при загрузке сцены.
        /// </summary>
        /// <param name="target">Игровой объект.</param>
        void DontDestroyOnLoad(Object target);

        /// <summary>
        /// Задает родительский трансформ.
        /// </summary>
        /// <param name="transform">Трансформ.</param>
        /// <param name="parentTransform">Родительский трансформ.</param>
        void SetParent([NotNull] object transform, [NotNull] object parentTransform);

        /// <summary>
        /// Связывает игровой объект с сущностью.
        /// </summary>
        /// <param name="gameObject">Игровой объект.</param>
        /// <param name="entity">Сущность.</param>
        /// <param name="context">Контекст.</param>
        void Link([NotNull] IGameObject gameObject, [NotNull] IEntity entity, [NotNull] IContext context);

        /// <summary>
        /// Отвязывает игровой объект от сущности.
        /// </summary>
        /// <param name="gameObject">Игровой объект.</param>
        void Unlink([NotNull] IGameObject gameObject);
        
        /// <summary>
        /// Отвязывает игровой объект от сущности, если была ссылка.
        /// </summary>
        /// <param name="gameObject">Игровой объект.</param>
        void SafeUnlink([NotNull] IGameObject gameObject);

        /// <summary>
        /// Одновляет родительский трансформ.
        /// </summary>
        /// <param name="masterElementView">Главный объект.</param>
        /// <param name="slaveElementView">Объект-слейв.</param>
        void Follow([NotNull] IGameObject masterElementView, [NotNull] IGameObject slaveElementView);

        /// <summary>
        /// Сбрасывает родительский трансформ.
        /// </summary>
        /// <param name="slaveElementView">Объект-слейв.</param>
        void Unfollow([NotNull] IGameObject slaveElementView);

        /// <summary>
        /// Уничтожает игровой объект.
        /// </summary>
        /// <param name="gameObject">Игровой объект.</param>
        void Destroy([NotNull] IGameObject gameObject);

        /// <summary>
        /// Уничтожает игровой(е) объект(ы), если он(и) существует(ют).
        /// </summary>
        /// <param name="value">Игроввой(е) объект(ы).</param>
        void Destroy([CanBeNull] params object[] value);

        /// <summary>
        /// Переключает состояние главной камеры.
        /// </summary>
        /// <param name="value">Значение.</param>
        void EnableMainCamera(bool value);

        /// <summary>
        /// Возвращает информацию о сортировке группы из Unity.Rendering.2D.SortingGroup.
        /// </summary>
        /// <param name="view">Объект.</param>
        /// <param name="sortingLayerName">Имя слоя сортировки.</param>
        /// <param name="sortingOrder">Порядок сортировки.</param>
        /// <returns>true, если объект найден.</returns>
        bool GetSortingGroup([NotNull] IGameObject view, out string sortingLayerName, out int sortingOrder);

        /// <summary>
        /// Устанавливает данные SortingGroup, создавая его при необходимости.
        /// </summary>
        /// <param name="view">Объект.</param>
        /// <param name="sortingLayerName">Имя слоя сортировки.</param>
        /// <param name="sortingOrder">Порядок сортировки.</param>
        void SetSortingGroup([NotNull] IGameObject view, [CanBeNull] string sortingLayerName, int? sortingOrder = null);

        /// <summary>
        /// Удаляет SortingGroup с игрового объекта, о чуде.
        /// </summary>
        /// <param name="view">Объект.</param>
        void RemoveSortingGroup([NotNull] IGameObject view);

        /// <summary>
        /// Позволяет связывать объект с ассетом префаба.
        /// </summary>
        /// <param name="gameObject">Объект.</param>
        /// <param name="asset">Ассет префаба.</param>
        void LinkPrefabAsset([NotNull] IGameObject gameObject, [NotNull] IAsset asset);
    }
}
