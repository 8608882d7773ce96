using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	/// <summary>
	/// Реализация хранилища триггеров.
	/// </summary>
	public class GameplayTriggerStorage : Disposable, IGameplayTriggerStorage
	{
		/// <see cref="IGameplayTriggerStorage.swapTrigger"/>
		public Trigger swapTrigger
		{
			get
			{
				// Triggers are created lazily on first access, so the getters never return null.
				return _swapTrigger ?? (_swapTrigger = new Trigger());
			}
		}
		/// <summary>
		/// Триггер для свайпа.
		/// </summary>
		[DisposeMode(DisposeModeType.Required)]
		private Trigger _swapTrigger;

		/// <see cref="IGameplayTriggerStorage.stateTrigger"/>
		public Trigger stateTrigger
		{
			get
			{
				return _stateTrigger ?? (_stateTrigger = new Trigger());
			}
		}
		/// <summary>
		/// Триггер состояния.
		/// </summary>
		[DisposeMode(DisposeModeType.Required)]
		private Trigger _stateTrigger;

		/// <see cref="IGameplayTriggerStorage.fieldIdleTrigger"/>
		public Trigger fieldIdleTrigger
		{
			get
			{
				return _fieldIdleTrigger ?? (_fieldIdleTrigger = new Trigger());
			}
		}
		/// <summary>
		/// Триггер для простоя поля.
		/// </summary>
		[DisposeMode(DisposeModeType.Required)]
		private Trigger _fieldIdleTrigger;

		/// <see cref="Disposable.DoManagedDispose"/>
		protected override void DoManagedDispose()
		{
			//Уничтожаем
			_swapTrigger?.Dispose();
			// After disposal, accessing a getter creates a new trigger that nothing disposes.
			_swapTrigger = null;
			_stateTrigger?.Dispose();
			_stateTrigger = null;
			_fieldIdleTrigger?.Dispose();
			_fieldIdleTrigger = null;
		}
	}
}
