/*
 * Turns each active super combo into state-entity requests and then marks it collected. Line,
 * bomb, dynamite and double-rainbow pairs become one explode action whose radius, thickness or
 * whole-field setting depends on the pair type. Rainbow pairs with a line, bomb or dynamite combo
 * choose the most common element colour and request that combo be built on every free element of
 * that colour. Missing source or target elements and unknown types are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.SuperCombo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Build;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.SuperCombo {
	public class SuperComboApplySystem : SystemBase, ISuperComboApplySystem {
		private GameContext _gameContext;
		private StateContext _stateContext;

		private Entitas.IGroup<GameEntity> _superComboGroup;
		private List<GameEntity> _superComboBuffer;

		// Данные для работы с элементами для выбранного цвета радужной комбинации
		private List<GameEntity> _colorBuffer;
		private Entitas.IGroup<GameEntity> _colorGroup;
		/// <summary>
		/// Slot i counts the colour whose index is i+1; index 0 has no slot.
		/// </summary>
		private int[] _colorsCount;

		public SuperComboApplySystem([NotNull] GameContext gameContext,
				[NotNull] StateContext stateContext) {
			_gameContext = gameContext ?? throw new ArgumentNullException(nameof(gameContext));
			_stateContext = stateContext ?? throw new ArgumentNullException(nameof(stateContext));

			_superComboGroup = gameContext.GetGroup(GameMatcher
					.AllOf(GameMatcher.SuperCombo, GameMatcher.SuperComboActivate)
					.NoneOf(GameMatcher.Collected, GameMatcher.Destroyed));
			_superComboBuffer = new List<GameEntity>();
			
			_colorGroup = gameContext.GetGroup(GameMatcher
					.AllOf(GameMatcher.Color, GameMatcher.FieldElement, GameMatcher.Position)
					.NoneOf(GameMatcher.Collected, GameMatcher.Destroyed));
			_colorBuffer = new List<GameEntity>();
			_colorsCount = new int[ElementColorExtension.numColors - 1];
		}

		public void Execute() {
			var stateContext = this._stateContext;

			// Combos already marked collected or destroyed are excluded, so marking each one
			// collected below keeps it from being applied twice.
			var superCombos = _superComboGroup.GetEntities(_superComboBuffer);
			var num = superCombos.Count;
			for (var i = 0; i < num; i++) {
				var entity = superCombos[i];
				var type = entity.superCombo.superComboType;
				switch (type) {
					case SuperComboType.LineLine:
						// Only the line-line pair also sets a fall lock on the combo entity.
						entity.isFieldFallLock = true;
						CreateExplode(stateContext, entity, thickness: GameplaySettings.LINE_LINE_THICKNESS);
						break;

					case SuperComboType.LineBomb:
						CreateExplode(stateContext, entity, radius: GameplaySettings.LINE_BOMB_RADIUS, thickness: GameplaySettings.LINE_BOMB_THICKNESS);
						break;

					case SuperComboType.LineDynamite:
						CreateExplode(stateContext, entity, radius: GameplaySettings.LINE_DYNAMITE_RADIUS, thickness: GameplaySettings.LINE_DYNAMITE_THICKNESS);
						break;
						
					case SuperComboType.BombBomb:
						CreateExplode(stateContext, entity, radius: GameplaySettings.BOMB_BOMB_RADIUS);
						break;

					case SuperComboType.BombDynamite:
						CreateExplode(stateContext, entity, radius: GameplaySettings.BOMB_DYNAMITE_RADIUS);
						break;

					case SuperComboType.DynamiteDynamite:
						CreateExplode(stateContext, entity, radius: GameplaySettings.DYNAMITE_DYNAMITE_RADIUS);
						break;

					case SuperComboType.RainbowRainbow:
						// Radius and thickness stay 0 here, and the explode covers the whole field
						// instead.
						CreateExplode(stateContext, entity, wholeField: true);
						break;

					case SuperComboType.RainbowLine:
					case SuperComboType.RainbowBomb:
					case SuperComboType.RainbowDynamite:
						CreateReplace(stateContext, entity);
						break;

					default:
						LogError($"Super combo type not processed! Type: {type}", nameof(Execute));
						break;
				}

				// Set for every combo, including ones whose request failed and was only logged.
				entity.isCollected = true;
			}

			_superComboBuffer.Clear();
		}

		private void CreateExplode(StateContext stateContext, GameEntity superComboEntity, int radius = 0, 
				int thickness = 0, Axis2D axis = Axis2D.Both, bool wholeField = false) {
			var gameContext = this._gameContext;
			var superCombo = superComboEntity.superCombo;
			var source = gameContext.GetEntityWithId(superCombo.sourceId);
			// Only the source is checked, and the explode action refers to the combo entity's id
			// rather than to the source.
			if (source != null) {
				var stateEntity = stateContext.CreateEntity();
				stateEntity.AddAction(ActionType.Explode, superComboEntity.GetId());
				stateEntity.AddExplode(radius, thickness, axis, wholeField);
			}
			else {
				LogError("Source element for super combo not found!", nameof(CreateExplode));
			}
		}

		private void CreateReplace(StateContext stateContext, GameEntity superComboEntity) {
			var gameContext = this._gameContext;
			var superCombo = superComboEntity.superCombo;
			var target = gameContext.GetEntityWithId(superCombo.targetId);
			var source = gameContext.GetEntityWithId(superCombo.sourceId);
			if (source == null || target == null) {
				LogError("Source or target element for super combo not found!", nameof(CreateReplace));
				return;
			}

			// The combo type comes from the element that is not the rainbow: with a rainbow source
			// and a bomb target, the bomb's type is used.
			var comboType = (source.isRainbowCombo ? target : source).GetComboType();
			if (comboType != ComboType.None) {
				var superComboEntityId = superComboEntity.GetId();
				// This fills and clears the shared colour buffer before it is refilled below, so
				// the two uses do not overlap.
				var replaceColor = DetermineActivationColor();
				if (replaceColor != ElementColor.None) {
					var buffer = _colorBuffer;
					var elements = _colorGroup.GetEntities(buffer);
					var num = elements.Count;
					for (int i = 0, count = num; i < count; i++) {
						var entity = elements[i];
						var isValid = FilterElement(gameContext, entity, replaceColor);
						if (isValid) {
							var stateEntity = stateContext.CreateEntity();
							// One build request per matching element: it replaces that element
							// with the combo, without an appear animation, and is tied to the
							// super combo's id.
							stateEntity.AddBuildCombo(comboType, true, false);
							stateEntity.isDisableAppearAnimation = true;
							stateEntity.AddTarget(entity.GetId());
							stateEntity.isReplaceElement = true;
							stateEntity.AddAction(ActionType.SuperComboRainbowReplace,
								superComboEntityId);
						}
					}

					buffer.Clear();
				}
				else {
					LogError("Color for replace not found!", nameof(CreateReplace));
				}
			}
			else {
				LogError($"Invalid rainbow super combo type: {comboType}",
					nameof(CreateReplace));
			}
		}

		/// <summary>
		/// An element qualifies only if it has the chosen colour, is not animation- or
		/// target-locked, is valid for matching, and is uncovered.
		/// </summary>
		private bool FilterElement(GameContext gameContext, GameEntity element, ElementColor color) {
			return !element.isAnimationLocked &&
					!element.isTargetLocked &&
					element.color.value == color &&
					element.IsValidForMatch() &&
					gameContext.IsUncoveredElement(element);
		}

		private ElementColor DetermineActivationColor() {
			var buffer = _colorBuffer;
			var elements = _colorGroup.GetEntities(buffer);
			var num = elements.Count;

			var colorsCount = _colorsCount;
			var numColors = colorsCount.Length;
			// The counts are reset on every call because the array is reused.
			for (var i = 0; i < numColors; i++) {
				colorsCount[i] = 0;
			}
			
			for (var i = 0; i < num; i++) {
				var color = elements[i].color.value;
				var index = color.ToIndex() - 1; // Смещаемся на размер color.ToIndex() == 0
				if (index >= 0) {
					colorsCount[index]++;
				}
			}
			
			var maxCount = -1;
			var resultColor = ElementColor.None;
			// The strict comparison keeps the first colour on a tie: counts [3,5,5] give slot 1,
			// so the colour is ToColor(2).
			for (var i = 0; i < numColors; i++) {
				var count = colorsCount[i];
				if (count > maxCount) {
					maxCount = count;
					resultColor = (i + 1).ToColor();
				}
			}
			
			buffer.Clear();
			// Returns None when no element has a counted colour (maxCount 0) or when there are no
			// slots at all (maxCount -1).
			return maxCount <= 0 || resultColor == ElementColor.None ? ElementColor.None : resultColor;
		}
	}
}
