/*
 * Serves as the common gate for systems that emit player input from view callbacks. It keeps the
 * game and state contexts for subclasses, along with a validated, non-empty array of lock groups.
 * isInputActive combines pause, current game state and the lock groups into one answer. Subclasses
 * check it before creating input entities.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.EmitTouch
{
    /// <summary>
    /// Базовый класс для системы ввода игрока.
    /// </summary>
    public abstract class InputSystemBase
    {
        /// <summary>
        /// Input on the field counts as locked while any of these groups has at least one entity.
        /// The caller's array is kept by reference, not copied.
        /// </summary>
        [NotNull]
        [NotEmpty]
        private readonly Entitas.IGroup[] _fieldInputLockGroups;

        [NotNull]
        protected readonly GameContext _gameContext;
        
        [NotNull]
        protected readonly StateContext _stateContext;


        /// <summary>
        /// Конструктор объекта.
        /// </summary>
        /// <param name="gameContext">Контекст <see cref="GameEntity"/>.</param>
        /// <param name="stateContext">Контекст <see cref="StateEntity"/>.</param>
        /// <param name="fieldInputLockGroups">Группы, блокировки ввода на поле.</param>
        /// <exception cref="ArgumentNullException">Если входные параметры null.</exception>
        /// <exception cref="ArgumentNullOrEmptyException">Если нет групп блокировок.</exception>
        protected InputSystemBase([NotNull] GameContext gameContext, [NotNull] StateContext stateContext,
            [NotNull] [NotEmpty] Entitas.IGroup[] fieldInputLockGroups)
        {
            if (gameContext == null)
                throw new ArgumentNullException(nameof(gameContext));
            
            if (stateContext == null)
                throw new ArgumentNullException(nameof(stateContext));

            // An empty array is rejected, so at least one lock group is always consulted.
            if (fieldInputLockGroups == null || fieldInputLockGroups.Length == 0)
                throw new ArgumentNullOrEmptyException(nameof(fieldInputLockGroups), fieldInputLockGroups);

            // Null elements are rejected here, so IsFieldInputLocked can read count on every
            // element without a check.
            for (int i = 0, count = fieldInputLockGroups.Length; i < count; i++)
            {
                if (fieldInputLockGroups[i] == null)
                {
                    throw new ArgumentException($"Element at {i} is null");
                }
            }

            _gameContext = gameContext;
            _stateContext = stateContext;
            _fieldInputLockGroups = fieldInputLockGroups;
        }

        protected bool isInputActive
        {
            get
            {
                var stateContext = _stateContext;
                // Without a GameState component the state is treated as None, which makes input
                // inactive.
                var state = stateContext.hasGameState
                    ? stateContext.gameState.current
                    : GameState.None;

                // For example, state Playing with no pause and every group empty gives true.
                // BoosterActivating with one group holding one entity gives false, as does any
                // state while isGameplayPause is set.
                return !stateContext.isGameplayPause
                       && (state == GameState.Playing || state == GameState.BoosterActivating)
                       && !IsFieldInputLocked();
            }
        }

        /// <summary>
        /// Stops at the first non-empty group. It returns false only when every group has count
        /// zero.
        /// </summary>
        private bool IsFieldInputLocked()
        {
            for (int i = 0, count = _fieldInputLockGroups.Length; i < count; i++)
            {
                if (_fieldInputLockGroups[i].count > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
