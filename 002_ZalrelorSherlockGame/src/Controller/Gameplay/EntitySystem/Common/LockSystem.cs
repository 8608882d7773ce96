using Entitas;
using System;
using Zalrelor.Sherlock.Game.Util;
using JetBrains.Annotations;
using Object = UnityEngine.Object;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common
{
	/// <summary>
	/// Блокирующая система.
	/// </summary>
	/// <typeparam name="TEntity">Тип entity.</typeparam>
	public abstract class LockSystem<TEntity> : SystemBase, IInitializeSystem, ITearDownSystem where TEntity : class, IEntity
	{
		/// <summary>
		/// Контекст.
		/// </summary>
		[CanBeNull] private IContext<TEntity> _context;

		/// <summary>
		/// Группа сущностей.
		/// </summary>
		[CanBeNull] private IGroup<TEntity> _group;

		/// <summary>
		/// Признак включённой блокировки.
		/// </summary>
		private bool _lockEnabled = true;

		/// <summary>
		/// Получить группу.
		/// </summary>
		/// <param name="context">Контекст.</param>
		protected abstract IGroup<TEntity> GetGroup([NotNull] IContext<TEntity> context);

		/// <summary>
		/// Установить признак блокировки для entity.
		/// </summary>
		/// <param name="element">Entity</param>
		/// <param name="component">Компонент. Используется для фильтрации элементов.</param>
		/// <param name="value">Значение.</param>
		protected abstract void SetLocked([NotNull] TEntity element, [CanBeNull] IComponent component, bool value);

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="context">Контекст.</param>
		protected LockSystem([NotNull] IContext<TEntity> context)
		{
			if (context == null) throw new ArgumentNullException(nameof(context));

			this._context = context;
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="group">Группа.</param>
		protected LockSystem([NotNull] IGroup<TEntity> group)
		{
			if (group == null) throw new ArgumentNullException(nameof(group));

			this._group = group;
		}

		/// <summary>
		/// Инициализация.
		/// </summary>
		public void Initialize()
		{
			// A sub-class built from a context gets its group lazily on first Initialize; one
			// built from a group uses it directly.
			if (this._group == null && this._context != null)
				this._group = this.GetGroup(this._context);

			var group = this._group;

			// With no group no handlers are attached, and the lock stays inactive without
			// throwing.
			if (group == null)
			{
				this.LogError("Lock group is null", nameof(this.Initialize));
				return;
			}

			// Entering the group sets the lock and leaving it clears it, so the flag follows group
			// membership.
			group.OnEntityAdded += this.OnEntityAddedEventHandler;
			group.OnEntityRemoved += this.OnEntityRemovedEventHandler;

			this.OnInitialize();
		}

		/// <summary>
		/// Деинициализация.
		/// </summary>
		/// <inheritdoc cref="ITearDownSystem"/>
		public void TearDown()
		{
			this.DoTearDown();
		}

		/// <summary>
		/// Вызывается при инициализации.
		/// </summary>
		protected virtual void OnInitialize()
		{
		}

		/// <summary>
		/// Вызывается при деинициализации.
		/// </summary>
		protected virtual void DoTearDown()
		{
			// Unsubscribes the same handlers that Initialize attached; overrides must call the
			// base to keep this.
			var group = this._group;
			if (group != null)
			{
				group.OnEntityAdded -= this.OnEntityAddedEventHandler;
				group.OnEntityRemoved -= this.OnEntityRemovedEventHandler;
			}
		}

		/// <summary>
		/// Установить признак блокирующей системы.
		/// </summary>
		/// <param name="value">Признак.</param>
		protected void SetLockEnabled(bool value)
		{
			// Nothing happens when the value is unchanged; otherwise the new value is reapplied to
			// every current member, with a null component.
			if (this._lockEnabled != value)
			{
				this._lockEnabled = value;

				if (this._group != null)
				{
					// Pooled buffer, returned by Clear after the loop.
					var list = BufferUtils<TEntity>.Get();

					this._group.GetEntities(list);
					for (int i = 0, len = list.Count; i < len; i++)
						this.SetLocked(list[i], null, _lockEnabled);

					BufferUtils<TEntity>.Clear(list);
				}
			}
		}

		private void OnEntityAddedEventHandler(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
		{
			// While the lock is disabled, entities joining the group are not locked, but removal
			// always clears the flag.
			if (_lockEnabled)
				this.SetLocked(entity, component, true);
		}

		private void OnEntityRemovedEventHandler(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
		{
			this.SetLocked(entity, component, false);
		}
	}
}
