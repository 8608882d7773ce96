/*
 * Flies a charge sprite from a source cell to a target cell along a widening spiral, then plays a
 * bonus effect at the target. DoExecute converts both cells to view points and solves the flight
 * time. It then picks the spiral's start angle and angular speed so that the spiral ends on the
 * target, and builds a tween sequence that waits, spawns the view and places it each frame.
 * Position is computed in closed form from elapsed time and the values set in DoExecute, not
 * accumulated frame by frame.
 */
using System;
using System.Linq;
using DG.Tweening;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Support.Enum;
using Zalrelor.Sherlock.Support.Random;
using Zalrelor.UnityCoreLib;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Combo.Rainbow
{
	public class RainbowActivationChargeAnimation : EventAnimation
	{
		/// <summary>
		/// The start angle (straight up) and a negative, clockwise speed of 1000 degrees per
		/// second, both in radians, used only to derive the default delay.
		/// </summary>
		private const float RAINBOW_INITIAL_ROTATION = Mathf.PI/2f;
		private const float RAINBOW_ROTATION_SPEED = -1000f * Mathf.Deg2Rad;
		
		/// <summary>
		/// The motion is polar around the source: the radius starts 0.35 units out and grows at 7
		/// units/s with an acceleration of 12 units/s².
		/// </summary>
		private const float CHARGE_INITIAL_RADIAL_POS = 0.35f;
		private const float CHARGE_INITIAL_RADIAL_SPEED = 7f;
		private const float CHARGE_RADIAL_ACCELERATION = 12f;
		
		/// <summary>
		/// How far behind the target direction the charge starts: a quarter turn, plus what 150°/s
		/// and 100°/s² add over the flight. The acceleration also drives the spiral itself.
		/// </summary>
		private const float CHARGE_BASE_ANGULAR_OFFSET_ABS = Mathf.PI / 2f;
		private const float CHARGE_ADDED_ANGULAR_SPEED_ABS = Mathf.PI / 180f * 150f;
		private const float CHARGE_ANGULAR_ACCELERATION_ABS = Mathf.PI / 180f * 100f;
		
		/// <summary>
		/// Look-ahead in seconds, used to sample a second point on the path and aim the charge
		/// along its heading.
		/// </summary>
		private const float CHARGE_ROTATION_INTERP_TIME_DELTA = 0.005f;

		private IObjectManager _objectManager;
		private IGameplayAnimationFactory _animationFactory;
		private IGameplayViewFactory _gameplayViewFactory;
		private IGameplaySoundFactory _gameplaySoundFactory;
		
		private IFieldView _fieldView;
		
		private IRandomGenerator _randomGenerator;
		
		private Position _sourceCell;
		private Position _targetCell;
		
		private IGameObject _chargeView;
		
		private Vector3 _source;
		private Vector3 _target;
		
		/// <summary>
		/// The t = 0 state written by DoExecute and read by GetChargePositionAt. These values stay
		/// fixed during the flight.
		/// </summary>
		private float _chargeRadialPos;
		private float _chargeAngularPos;
		private float _chargeAngularSpeed;
		
		/// <summary>
		/// Seconds to wait before the charge appears. Any negative value makes DoExecute derive the
		/// delay from the rotation constants.
		/// </summary>
		private float _delay;

		public RainbowActivationChargeAnimation([NotNull] IObjectManager objectManager,
		                                        [NotNull] IGameplayAnimationFactory animationFactory,
		                                        [NotNull] IGameplayViewFactory gameplayViewFactory,
		                                        [NotNull] IGameplaySoundFactory gameplaySoundFactory
		)
		{
			if (objectManager == null) throw new ArgumentNullException(nameof(objectManager));
			if (animationFactory == null) throw new ArgumentNullException(nameof(animationFactory));
			if (gameplayViewFactory == null) throw new ArgumentNullException(nameof(gameplayViewFactory));
			if (gameplaySoundFactory == null) throw new ArgumentNullException(nameof(gameplaySoundFactory));
			
			_objectManager = objectManager;
			_animationFactory = animationFactory;
			_gameplayViewFactory = gameplayViewFactory;
			_gameplaySoundFactory = gameplaySoundFactory;
		}

		public void Setup([NotNull] IFieldView fieldView,
		                  [NotNull] IRandomGenerator randomGenerator, 
		                  Position source, Position target, float delay = -1f)
		{
			if (fieldView == null) throw new ArgumentNullException(nameof(fieldView));
			if (randomGenerator == null) throw new ArgumentNullException(nameof(randomGenerator));

			_fieldView = fieldView;
			_randomGenerator = randomGenerator;
			_sourceCell = source;
			_targetCell = target;

			_delay = delay;
			
			SetupComplete();
		}
		
		protected override void DoManagedDispose()
		{
			_animationFactory = null;
			_objectManager = null;
			
			_fieldView = null;
			
			_randomGenerator = null;
			
			_gameplayViewFactory = null;
			_gameplaySoundFactory = null;
			
			_chargeView = null;
		}
		
		protected override void DoInterrupt()
		{
		}
		
		protected override void DoExecute()
		{
			if (!CheckIsSetupCompletedOrFail()) return;

			_source = _fieldView.FieldPointToView(_sourceCell);
			
			_target = _fieldView.FieldPointToView(_targetCell);

			var toTarget = _target - _source;
			
			var d = toTarget.magnitude - CHARGE_INITIAL_RADIAL_POS;
			
			var v0 = CHARGE_INITIAL_RADIAL_SPEED;
			var a = CHARGE_RADIAL_ACCELERATION;
			// Positive root of d = v0·t + a·t²/2. For example, a distance of 5.35 gives d = 5,
			// sqrt(49 + 120) = 13, and t = (13 − 7) / 12 = 0.5 s.
			var flyTime = (Mathf.Sqrt(v0 * v0 + 2 * a * d) - v0) / a;
			
			var toTargetAngle = GetVectorAngleXY(toTarget);
			var randomSign = 1;
			
			// Total angle to sweep. With t = 0.5 this is 90° + 75° + 12.5° = 177.5°, kept in
			// radians.
			var ccwChargeMaxAngularOffsetAbs = CHARGE_BASE_ANGULAR_OFFSET_ABS + flyTime * CHARGE_ADDED_ANGULAR_SPEED_ABS 
			                                                        + flyTime * flyTime * 0.5f * CHARGE_ANGULAR_ACCELERATION_ABS;
			
			var ccwChargeMaxAngularOffset = ccwChargeMaxAngularOffsetAbs * randomSign;
			
			// Chosen so that w0·t + a·t²/2 equals the offset. For t = 0.5: 177.5 / 0.5 − 100·0.25
			// = 330°/s, and 330·0.5 + 100·0.125 = 177.5°.
			var ccwChargeMaxAngularSpeedAbs = ccwChargeMaxAngularOffset / flyTime
			                                   - CHARGE_ANGULAR_ACCELERATION_ABS * randomSign * flyTime * 0.5f;

			var chargeInitialAngle = toTargetAngle - ccwChargeMaxAngularOffset;
			
			if (_delay < 0)
			{
				// The delta lies in [−2π, 0), and dividing it by the negative speed gives a delay
				// of up to 0.36 s. A start angle of 0 gives −π/2, so 90 / 1000 = 0.09 s. Equal
				// angles give a full turn, not zero.
				var chargeInitialAngularOffset = CounterClockwiseAngleDelta(RAINBOW_INITIAL_ROTATION, chargeInitialAngle);
				_delay = chargeInitialAngularOffset / RAINBOW_ROTATION_SPEED;
			}

			_chargeRadialPos = CHARGE_INITIAL_RADIAL_POS;
			_chargeAngularPos = chargeInitialAngle;
			_chargeAngularSpeed = ccwChargeMaxAngularSpeedAbs;
			
			// LaunchCharge comes before the tween because UpdateCharge writes to _chargeView. The
			// tweened value, running from 0 to flyTime over flyTime seconds, is passed to
			// UpdateCharge as the time.
			var animationSequence = CreateSequence();
			animationSequence.AppendInterval(_delay);
			animationSequence.AppendCallback(LaunchCharge);
			animationSequence.Append(DOTween.To(UpdateCharge, 
				0f, flyTime, flyTime));
			
			ExecuteChildTask(
				_animationFactory.CreateTweenAnimation(animationSequence), 
				OnChargeTravelComplete);
		}

		private void LaunchCharge()
		{
			_chargeView = _gameplayViewFactory.GetElementView(
				Zalrelor.Sherlock.Game.Model.Resources.Asset.GameplayAnimation(AnimationId.RainbowActivationCharge),
				_fieldView.animationContainer, 
				Vector3.zero);
			
			_objectManager.SetSortingGroup(_chargeView, "Gameplay - Animations");

			UpdateCharge(0f);
		}

		private void UpdateCharge(float timeSeconds)
		{
			// The heading comes from the chord to a point 0.005 s ahead, so the charge faces along
			// the spiral.
			var pos1 = GetChargePositionAt(timeSeconds);
			var pos2 = GetChargePositionAt(timeSeconds + CHARGE_ROTATION_INTERP_TIME_DELTA);
			
			_chargeView.position = pos1;
			_chargeView.rotation = new Vector3(0, 0, GetVectorAngleXY(pos2 - pos1) * Mathf.Rad2Deg);
		}
		
		private Vector3 GetChargePositionAt(float timeSeconds)
		{
			var v0 = CHARGE_INITIAL_RADIAL_SPEED;
			var rv = v0 + timeSeconds * CHARGE_RADIAL_ACCELERATION;

			// The average speed times t equals v0·t + a·t²/2, so at t = flyTime the radius reaches
			// the full source-to-target distance.
			var avgRv = (v0 + rv)/2f;

			var d = _chargeRadialPos + avgRv * timeSeconds;
			
			var w0 = _chargeAngularSpeed;
			// The angular acceleration takes the sign of the initial angular speed.
			var aw = CHARGE_ANGULAR_ACCELERATION_ABS * (w0 > 0f ? 1 : -1);
			
			var aw0 = w0 + timeSeconds * aw;
			var avgAw0 = (w0 + aw0)/2f;
			
			var angle = _chargeAngularPos + avgAw0 * timeSeconds;
			var x = _source.x + Mathf.Cos(angle) * d;
			var y = _source.y + Mathf.Sin(angle) * d;

			return new Vector3(x, y);
		}
		
		private float GetVectorAngleXY(Vector3 pos) => Mathf.Atan2(pos.y, pos.x);

		/// <summary>
		/// Mod stays in [0, 2π) even for a negative difference, so subtracting 2π yields a value in
		/// [−2π, 0).
		/// </summary>
		private float CounterClockwiseAngleDelta(float from, float to) => Mod((to - from), Mathf.PI*2f) - 2*Mathf.PI;

		private float Mod(float x, float y) => x - Mathf.Floor(x / y) * y;
		
		private void OnChargeTravelComplete(Zalrelor.UnityCoreLib.Task.ITaskResult<Zalrelor.UnityCoreLib.Task.ITask<object>, object> res)
		{
			// The view is released before the working-phase check, so it goes back to the factory
			// even when isWorkingPhase is false.
			if (_chargeView != null)
			{
				_gameplayViewFactory.ReleaseElementView(_chargeView);
				_chargeView = null;
			}

			if (!isWorkingPhase) return;
			
			DispatchEvent("Hit");
			
			// The effect plays at the target point, and this animation completes only when the
			// effect finishes.
			var effect =
				new GameplayEffectAnimation(_objectManager, 
				                            _gameplayViewFactory,
				                            _gameplaySoundFactory,
				                            _fieldView.animationContainer,
				                            Zalrelor.Sherlock.Game.Model.Resources.Asset.GameplayAnimation(AnimationId.TurningBonus),
				                            AnimationId.TurningBonus,
				                            _target, 
				                            -1, "Gameplay - Animations", 13
			);
			
			ExecuteChildTaskAndComplete(effect);
		}
		
		private Sequence CreateSequence() => DOTween.Sequence();
	}
}
