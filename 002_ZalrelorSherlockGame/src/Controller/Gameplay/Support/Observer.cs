using System;
using System.Text;
using Entitas;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support
{
	/// <summary>
	/// Реализация Entitas.Collector без использования Entitas.TriggerOnEventMatcher в качестве
	/// ключа. Видимо, этот класс задумывался в оригинальной версии, но еще не реализован.
	/// Например, можно встретить метод Entitas.EntityExtension.ResetCollectedEntities. Он должен
	/// вызывать метод Entitas.Collector.ResetCollectedEntities, но этот метод, почему-то, в уже
	/// сгенерированных классах Entitas и в оригинальном Entitas.Collector отсутствует.
	/// Применение: Unity перезагружает сборку при любом изменении кода, в т.ч. и при применении
	/// Entitas.Unity.VisualDebugging. Соотвественно, в эдиторе реализация Entitas.Collector с
	/// Entitas.TriggerOnEventMatcher в качестве ключа не будет работать как надо - комплекты групп
	/// и событий никогда не будут совпадать.
	/// </summary>
	public class Observer<TEntity> : IObserver<TEntity> where TEntity : class, IEntity
	{
		/// <summary>
		/// One delegate instance is kept so the same reference can be unsubscribed; a fresh method
		/// group conversion would not remove an earlier subscription.
		/// </summary>
		private readonly GroupChanged<TEntity> _addEntityCache;

		private readonly GroupEvent[] _groupEvents;
		
		private readonly IGroup<TEntity>[] _groups;

		private StringBuilder _toStringBuilder;

		private string _toStringCache;

		private int _count;
		
		public Observer([NotNull] IGroup<TEntity> group, GroupEvent groupEvent)
				: this(new[] {group ?? throw new ArgumentNullException(nameof(group))}, new[] {groupEvent}) { }

		public Observer([NotNull, NotEmpty] IGroup<TEntity>[] groups, [NotNull, NotEmpty] GroupEvent[] groupEvents)
		{
			if (groups == null || groups.Length == 0) 
				throw new ArgumentNullOrEmptyException(nameof(groups), groups);
			if (groupEvents == null || groupEvents.Length == 0) 
				throw new ArgumentNullOrEmptyException(nameof(groupEvents), groupEvents);
			
			_groups = groups;
			_groupEvents = groupEvents;

			// Groups and events are paired by index, so the arrays must be the same length.
			if (groups.Length != groupEvents.Length)
				throw new CollectorException(
						$"Unbalanced count with groups ({groups.Length}) and group events ({groupEvents.Length}).",
						"Group and group events count must be equal.");

			_addEntityCache = AddEntity;
			// The observer is active from construction; no manual Activate is needed.
			Activate();
		}

		/// <summary>
		/// The finalizer unsubscribes, but while a group still holds the delegate the observer
		/// stays reachable, so this only runs once it is no longer referenced.
		/// </summary>
		~Observer()
		{
			Deactivate();
		}

		public int count => _count;
		
		public void Activate()
		{
			var groupsLength = _groups.Length;
			for (int i = 0; i < groupsLength; i++)
			{
				var group = _groups[i];
				// Removing before adding keeps repeated Activate calls from subscribing twice and
				// counting each event twice.
				switch (_groupEvents[i])
				{
					case GroupEvent.Added:
						group.OnEntityAdded -= _addEntityCache;
						group.OnEntityAdded += _addEntityCache;
						break;
					case GroupEvent.Removed:
						group.OnEntityRemoved -= _addEntityCache;
						group.OnEntityRemoved += _addEntityCache;
						break;
					case GroupEvent.AddedOrRemoved:
						group.OnEntityAdded -= _addEntityCache;
						group.OnEntityAdded += _addEntityCache;
						group.OnEntityRemoved -= _addEntityCache;
						group.OnEntityRemoved += _addEntityCache;
						break;
				}
			}
		}

		public void Deactivate()
		{
			var groups = _groups;
			var groupsCount = groups.Length;
			for (int i = 0; i < groupsCount; i++)
			{
				var group = groups[i];
				// Both events are removed regardless of the configured event; removing an
				// unsubscribed handler does nothing.
				group.OnEntityAdded -= _addEntityCache;
				group.OnEntityRemoved -= _addEntityCache;
			}
			
			// Deactivating also resets the pending count.
			ClearCollectedEntities();
		}

		public void ClearCollectedEntities()
		{
			_count = 0;
		}

		public override string ToString()
		{
			// The text is built once and cached; groups are fixed after construction.
			if (_toStringCache == null)
			{
				if (_toStringBuilder == null)
					_toStringBuilder = new StringBuilder();
				
				_toStringBuilder.Length = 0;
				_toStringBuilder.Append("Observer");
				_toStringBuilder.Append("(");
				var groupsLenAdj1 = _groups.Length - 1;
				for (var i = 0; i < _groups.Length; i++)
				{
					_toStringBuilder.Append(_groups[i]);
					if (i < groupsLenAdj1)
					{
						_toStringBuilder.Append(", ");
					}
				}

				_toStringBuilder.Append(")");
				_toStringCache = _toStringBuilder.ToString();
			}

			return _toStringCache;
		}

		/// <summary>
		/// Only the number of events is counted, not which entities; duplicate events for one
		/// entity each add one.
		/// </summary>
		private void AddEntity(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
		{
			_count++;
		}
	}
}
