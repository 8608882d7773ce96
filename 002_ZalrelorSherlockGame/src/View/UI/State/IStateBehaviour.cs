using Zalrelor.Sherlock.Game.Component;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.View.UI.State
{
	/// <summary>
	/// Behaviour that switches its elements by state.
	/// </summary>
	public interface IStateBehaviour
	{
	}

	/// <summary>
	/// UI-компонент с состоянием.
	/// </summary>
	/// <typeparam name="TState">Тип UI-состояния.</typeparam>
	public interface IStateBehaviour<TState> : IStateBehaviour, IDisposableEntityBehaviour
		where TState : struct, IConvertible, IComparable, IFormattable
	{
		/// <summary>
		/// Получает текущее состояние UI-компонента.
		/// </summary>
		TState currentState { get; }

		/// <summary>
		/// Изменяет состояние UI-компонента.
		/// </summary>
		/// <param name="state">Новое состояние.</param>
		void SetState(TState state);

		/// <summary>
		/// Добавляет коллбэк на изменение состояния UI-компонента.
		/// </summary>
		/// <param name="action">Добавляемый коллбэк.</param>
		void AddStateChangeCallback([CanBeNull] Action<TState, TState> action);

		/// <summary>
		/// Удаляет коллбэк на изменение состояния UI-компонента.
		/// </summary>
		/// <param name="action">Удаляемый коллбэк.</param>
		void RemoveStateChangeCallback([CanBeNull] Action<TState, TState> action);
	}
}
