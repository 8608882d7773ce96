/*
 * Destroys, on each Cleanup, every entity in a group that the subclass supplies through
 * GetDestroyGroup. The group is fetched once, during construction.
 */
using Entitas;
using System;
using Zalrelor.Sherlock.Game.Util;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common.Destroy
{
	/// <summary>
	/// Система удаления entity.
	/// </summary>
	/// <typeparam name="TEntity">Тип entity.</typeparam>
	public abstract class EntityCleanupSystem<TEntity> : IEntityCleanupSystem
		where TEntity : class, IEntity
	{
		private IGroup<TEntity> _entities;
		private System.Collections.Generic.List<TEntity> _buffer;

		/// <summary>
		/// Получить группу удаляемых entity.
		/// </summary>
		/// <param name="context">Контекст.</param>
		/// <returns>Группа удаляемых entity.</returns>
		[NotNull] protected abstract IGroup<TEntity> GetDestroyGroup(
			[NotNull] IContext<TEntity> context);

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="context">Контекст.</param>
		protected EntityCleanupSystem([NotNull] IContext<TEntity> context)
		{
			if (context == null) throw new ArgumentNullException(nameof(context));

			// GetDestroyGroup is called from this base constructor, before the subclass
			// constructor body runs, so an override must not rely on fields set there.
			Initialize(context);
		}

		public void Cleanup()
		{
			// Destroy removes each entity from the group, so the loop walks a buffered snapshot
			// instead of the live group.
			var sx = _entities.GetEntities(_buffer);
			for (int i = 0, len = sx.Count; i < len; i++)
				sx[i].Destroy();
		}

		private void Initialize([NotNull] IContext<TEntity> context)
		{
			_entities = GetDestroyGroup(context);
			_buffer = new System.Collections.Generic.List<TEntity>();
		}
	}
}
