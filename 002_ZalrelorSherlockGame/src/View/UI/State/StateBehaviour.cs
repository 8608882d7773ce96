using System;
using Zalrelor.Sherlock.Game.View.UI.State;
using Zalrelor.UnityCoreLib.Core.Callback;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.State
{
    /// <summary>
    /// Базовый класс для компонентов с различными состояниями.
    /// 
    /// Требует наличия ScriptableObject, описывающего состояния.
    /// 
    /// Компонента назначением храняющий данные и оповещающий о изменении состояния.
    /// Его работа просто агрегируется в дочерних классах.
    /// Заставить компонент (отдельно или в составе дочернего класса)
    /// работать можно с помощью элементов с состоянием. Текущее состояние все элементы
    /// будут получать при смене состояния и выбрасывать эффекты ассоциированные с ним.
    /// </summary>
    /// <typeparam name="TState">Тип состояния.</typeparam>
    [ExecuteInEditMode] // для валидации значений в эдиторе
    public class StateBehaviour<TState> : DisposableEntityBehaviour, IStateBehaviour<TState>
        where TState : struct, IConvertible, IComparable, IFormattable
    {
		#region Private fields

		/// <summary>
		/// Текущее состояние.
		/// </summary>
		[SerializeField] private TState _currentState;

		/// <summary>
		/// Элементы состояний.
		/// </summary>
		[SerializeField, HideInInspector] private StateElementArrayField _elements;

        private CallbackList<Action<TState, TState>> _stateChangeCallbacks;
        private TState _oldState;

		#endregion

		#region Public properties

		/// <summary>
		/// Текущее состояние.
		/// </summary>
		public TState currentState
        {
            get { return _currentState; }
        }

		/// <summary>
		/// Элементы состояния.
		/// </summary>
		public IStateElement[] elements
	    {
		    // Throws when no element field is set, unlike StateChangeManageElements, which checks
		    // for null.
		    get { return _elements.values; }
		    set { _elements.values = value; }
	    }

		#endregion

		#region Public methods

		/// <summary>
		/// Задать текущее состояние. Каждый элемент состояния будет получать текущее
		/// состояние.
		/// </summary>
		/// <param name="state">Новое состояние для задания.</param>
		public void SetState(TState state)
        {
            // Setting the same state again does nothing, so elements and callbacks only run on a
            // real change.
            if (!_currentState.Equals(state))
            {
                var prevState = _currentState;
                _currentState = state;
                StateDidChange(prevState, _currentState);
            }
        }

        public void AddStateChangeCallback(Action<TState, TState> callback)
        {
            if (callback != null)
            {
                _stateChangeCallbacks = _stateChangeCallbacks ?? new CallbackList<Action<TState, TState>>();
                _stateChangeCallbacks.Add(callback);
            }
        }

        public void RemoveStateChangeCallback(Action<TState, TState> callback)
        {
            _stateChangeCallbacks?.Remove(callback);
        }

        public override string ToString()
        {
	        var t = typeof(TState);
	        return $"{nameof(StateBehaviour<TState>)}<{t.Name}>{{name={name}}}";
        }
        #endregion

		#region Protected methods

        /// <summary>
        /// Обработать изменение состояния. Выполняется до вызова всех callback.
        /// </summary>
        /// <param name="oldState">Предыдущее состояние.</param>
        protected virtual void OnStateChange(TState oldState)
        {
        }

        protected override void DoManagedDispose()
        {
	        _elements?.Dispose();
	        _elements = null;
	        
            _stateChangeCallbacks = null;
        }
        #endregion

		#region Private methods

		private void InvokeStateChangeCallback(Action<TState, TState> callback)
        {
            callback?.Invoke(_oldState, _currentState);
        }

		/// <summary>
		/// Sends the numeric state to every element; null entries are skipped.
		/// </summary>
		private void StateChangeManageElements(uint stateUint)
        {
	        var elements = _elements?.values;
	        if (elements != null)
	        {
		        for (int i = 0, l = elements.Length; i < l; i++)
		        {
			        elements[i]?.SetState(stateUint);
		        }
	        }
        }

		/// <summary>
		/// Order matters: elements update first, then OnStateChange, then the callbacks.
		/// </summary>
		private void StateDidChange(TState prevState, TState newState)
        {
            StateChangeManageElements(GetCurrentStateUint(newState));

            // Oповещение
            OnStateChange(prevState);
            
            // Stored in a field because the callback list invokes through a single-argument
            // delegate, which reads the previous state from here.
            _oldState = prevState;
            _stateChangeCallbacks?.Invoke(InvokeStateChangeCallback);
        }

		/// <summary>
		/// Получить состояние как uint.
		/// </summary>
		/// <param name="state">Состояние для преобразования.</param>
		/// <returns>Состояние в виде uint.</returns>
		private uint GetCurrentStateUint(TState state)
        {
            // Enum states must map to bit flags whose values fit in uint; a negative value throws
            // OverflowException.
            return Convert.ToUInt32(state);
        }

#pragma warning disable IDE0051 // Удалите неиспользуемые закрытые члены
        private uint GetCurrentStateUint()
#pragma warning restore IDE0051 // Удалите неиспользуемые закрытые члены
        {
            return GetCurrentStateUint(_currentState);
        }
        #endregion
    }
}
