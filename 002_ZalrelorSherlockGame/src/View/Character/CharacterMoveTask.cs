/*
 * Moves a character view along a route built from one or more target points. DoExecute asks the
 * navigation component for a path between each consecutive pair of points, joins the pieces into
 * one node list and turns that list into a chain of iso positions. If no segment yields a path,
 * the task fails with PATH_NOT_FOUND. MoveProceed then runs as a coroutine, steering the view
 * frame by frame toward midpoints between successive waypoints and ending on the last one.
 * Interrupt and dispose stop that coroutine, and a completion without error puts the view exactly
 * on the last requested position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.UnityCoreLib.Core;
using System;
using Zalrelor.Sherlock.Game.Component.Navigation;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.Sherlock.Game.Component;
using ArgumentNullOrEmptyException = Zalrelor.UnityCoreLib.Core.Exception.ArgumentNullOrEmptyException;
using Zalrelor.Sherlock.Game.Model.Data.Navigation;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Component.Manager;

namespace Zalrelor.Sherlock.Game.View.Character
{
	/// <summary>
	/// View task to launch character movement.
	/// </summary>
	public class CharacterMoveTask : CharacterViewTask<object>
	{
		/// <summary>
		/// Within this 2D distance of the current target the next waypoint is taken; the last
		/// waypoint instead needs the tighter MIN_FINAL_POINT_DISTANCE before the loop ends.
		/// </summary>
		private const float MIN_CHANGE_POINT_DISTANCE = 0.1f;
		private const float MIN_FINAL_POINT_DISTANCE = 0.05f;

		/// <summary>
		/// Frame cap for MoveProceed: after this many frames the view is snapped to the current
		/// target even if it has not arrived.
		/// </summary>
		private const int MAX_ITERATIONS = 15000;

		private IEngineTimeManager _timeManager;

		/// <summary>
		/// Target view.
		/// </summary>
		private IIsoCharacterView _view;

		/// <summary>
		/// Target position.
		/// </summary>
		private Vector3[] _positions;

		private IIsoNavigationComponent _navigation;

		private IIsoWorld _world;

		private IEntityAnimation _animation;

		private ICoroutine _moveProceed;

		private float _speedMultiply;

		private bool _isPlayAnimation;

		public CharacterMoveTask(
			IEngineTimeManager timeManager,
			Vector3[] positions, [NotNull]IIsoCharacterView view, [NotNull]IIsoNavigationComponent navigation, [NotNull]IIsoWorld isoWorld,
			ICoroutineRunner coroutineRunner,
			IEntityAnimation animation = null, float speedMultiply = 1f,
			bool isPlayAnimation = true)
			: base(coroutineRunner)
		{
			if (timeManager == null) throw new ArgumentNullException(nameof(timeManager));
			if (positions == null || positions.Length == 0) throw new ArgumentNullOrEmptyException("positions", positions);
			if (coroutineRunner == null) throw new ArgumentNullException("coroutineRunner");
			if (view == null) throw new ArgumentNullException("view");
			if (navigation == null) throw new ArgumentNullException("navigation");
			if (isoWorld == null) throw new ArgumentNullException("isoWorld");
			// Must be positive because it scales every per-frame step and the move animation
			// speed.
			if (speedMultiply <= 0) throw new ArgumentOutOfRangeException(nameof(speedMultiply));

			this._timeManager = timeManager;
			this._navigation = navigation;
			this._world = isoWorld;
			this._animation = animation;
			this._speedMultiply = speedMultiply;

			this._view = view;
			this._positions = positions;
			this._isPlayAnimation = isPlayAnimation;
		}

		///<inheritDoc/>
		public override string ToString()
		{
			return $"CharacterMoveTask{{view={this._view?.ToString() ?? "null"}, position={this._positions[this._positions.Length - 1]}}}";
		}

		protected override void DoExecute()
		{
			LinkedList<Vector3> path = null;
			List<PathNodeData> rPath = null;
			// Points are compared in navigation space, shifted by half the view's iso size as
			// GetPosition shows.
			var prevPos = this.GetPosition(this._view.isoPosition);
			var positionsLen = this._positions.Length;
			for (int i = 0; i < positionsLen; i++)
			{
				var pos = this.GetPosition(this._positions[i]);
				var tmpPath = this._navigation.GetPath(prevPos, pos);
				// A null segment is skipped without updating prevPos, so the next target is
				// searched from the same start.
				if (tmpPath == null)
				{
					continue;
				}

				// Once a route exists, segments of one node or with equal ends add nothing and are
				// skipped; the first found segment is kept even if it is trivial.
				if (rPath != null && (tmpPath.Count <= 1 || tmpPath.First.Value == tmpPath.Last.Value))
				{
					continue;
				}

				if (rPath == null)
				{
					rPath = new List<PathNodeData>(tmpPath);
				}
				else
				{
					// Drops the shared joint node so it is not listed twice where two segments
					// meet.
					if (rPath.Count > 0 && rPath[rPath.Count - 1] == tmpPath.First.Value)
					{
						tmpPath.RemoveFirst();
					}

					rPath.AddRange(tmpPath);
				}

				prevPos = pos;
			}

			if (rPath != null)
			{
				path = new LinkedList<Vector3>();
				var nodeCount = rPath.Count;
				// An empty node list leaves path empty, and the task then succeeds at once.
				if (nodeCount > 0)
				{
					// The route starts at the view's real current position; the first and last
					// nodes are not converted but replaced by that position and by the last
					// requested point.
					path.AddFirst(this._view.isoPosition);
					if (nodeCount > 1)
					{
						for (int i = 1, last = nodeCount - 1; i < last; i++)
						{
							// Nodes are cell coordinates: adding 0.5 aims at the cell centre, then
							// GetPosition divides by the navigation divider and removes the
							// half-size offset. Example: node (5,7), divider 2, half size (1,1)
							// gives (2.75,3.75) minus (1,1), which is (1.75,2.75).
							var isoPos = rPath[i].position + new Vector2(0.5f, 0.5f);

							path.AddLast(this.GetPosition(isoPos, true, true));
						}

						// Only reached with two or more nodes; a single node leaves just the
						// current position in path.
						path.AddLast(this._positions[positionsLen - 1]);
					}
				}
			}

			// Если путь не найден - сбрасываем задачу в error.
			if (path == null)
			{
				this.FailWith(CharacterErrorCode.domain, CharacterErrorCode.PATH_NOT_FOUND,
					$"Path for <{this._view.name}> from {this.GetPosition(this._view.isoPosition)} to {this.GetPosition(this._positions[this._positions.Length - 1])} is null",
					Lang.characterErrorPathNotFoundMsg);

				return;
			}

			// Если не удалось найти путь, просто закончим задачу
			if (path.Count > 0)
			{
				this._moveProceed = this.StartCoroutine(this.MoveProceed(path));
			}
			else
			{
				this.Succeed();
			}
		}

		protected override void OnComplete()
		{
			if (this.result.error == null)
			{
				// On success this overrides the position MoveProceed left, putting the view
				// exactly on the last requested point.
				this._view.isoPosition = this._positions[this._positions.Length - 1];
			}

			base.OnComplete();
		}

		protected override void DoInterrupt()
		{
			if (this._moveProceed != null)
			{
				this.StopCoroutine(this._moveProceed);
				this._moveProceed = null;

				// MoveEnd pairs with the MoveStart issued only when animation is played.
				if (this._isPlayAnimation)
				{
					this._view.MoveEnd();
				}
			}
		}

		protected override string GetTracePrefix()
		{
			return base.GetTracePrefix() + " <" + this._view?.name + ">";
		}

		protected override void DoManagedDispose()
		{
			// Dispose stops the coroutine without calling MoveEnd.
			if (this._moveProceed != null)
			{
				this.StopCoroutine(this._moveProceed);
				this._moveProceed = null;
			}

			this._world = null;
			this._navigation = null;
			this._view = null;
			this._animation = null;
			this._positions = null;
			this._timeManager = null;
			base.DoManagedDispose();
		}

		private IEnumerator MoveProceed(LinkedList<Vector3> path)
		{
			var character = this._view;
			var isC3D = character is IIsoCharacter3DView;
			var world = this._world;

			int counter = MAX_ITERATIONS;

			if (this._isPlayAnimation)
			{
				character.MoveStart(this._animation, this._speedMultiply);
			}

			// The first target is the midpoint between the current position and the first
			// waypoint, not that waypoint itself.
			var position = this.NextPosition(path);

			if (!isC3D)
			{
				character.isoDirection = world.GetDirection(character.isoPosition, position);
			}

			// Each pass is one frame, and counter bounds the loop to MAX_ITERATIONS frames.
			while (counter-- > 0)
			{
				var distance = Vector2.Distance(position, character.isoPosition); // расстояние в игровом мире

				if (distance <= MIN_CHANGE_POINT_DISTANCE)
				{
					if (path.Count > 0) // ещё не последняя точка
					{
						position = this.NextPosition(path);

						distance = Vector2.Distance(position, character.isoPosition); // Расстояние в игровом мире

						// Перерасчёт направлений (направление взгляда).
						if (!isC3D)
						{
							var newDirection = world.GetDirection(character.isoPosition, position);

							if (newDirection != character.isoDirection)
							{
								character.isoDirection = newDirection;
							}
						}
					}
					else if (distance <= MIN_FINAL_POINT_DISTANCE)
					{
						// Between 0.05 and 0.1 from the last point the view keeps moving until it
						// is within 0.05.
						break;
					}
				}

				Vector3 dest = position;
				// Keeps the view's own height, so only x and y are steered.
				dest.z = character.isoPosition.z;

				var cPosition = character.isoPosition;

				var deltaTime = this._timeManager.deltaTimeSeconds;
				// t is the share of the remaining distance to cover this frame. Example: speed 2,
				// multiplier 1, deltaTime 0.02 and distance 1 give t 0.04. Vector3.Slerp clamps t
				// to 1 when the step would pass the target.
				character.isoPosition = Vector3.Slerp(cPosition, dest, character.speedMove * this._speedMultiply * deltaTime / distance);

				if (isC3D)
				{
					// 3D views turn toward the direction of travel, eased by speedRotation.
					var rotation = TransformUtil.RotationByIsoAngle(TransformUtil.IsoPointsTo3DRotation(cPosition, dest));
					character.rotation = Quaternion.Lerp(character.rotation, rotation, character.speedRotation * deltaTime);
				}

				yield return null;
			}

			// Reached on break or when the frame cap runs out; both cases snap the view to the
			// current target.
			character.isoPosition = position;

			// Визуализация
			if (this._isPlayAnimation)
			{
				character.MoveEnd();
			}

			this._moveProceed = null;

			this.Succeed();
		}

		private Vector2 NextPosition(LinkedList<Vector3> path)
		{
			// Consumes the head waypoint; if another follows, it returns the midpoint between the
			// two, so the route cuts corners. Example: path [A,B,C] yields mid(A,B), then
			// mid(B,C), then C. The return converts to Vector2, dropping z.
			var cur = path.First.Value;
			path.RemoveFirst();

			if (path.Count > 0)
			{
				var next = path.First.Value;
				cur += (next - cur) / 2;
			}

			return cur;
		}

		private Vector3 GetPosition(Vector3 position, bool divide = false, bool reverseOffset = false)
		{
			// Half the view's iso size, flattened in z, maps a view position to its footprint
			// centre and back: it is added by default and subtracted with reverseOffset. Example:
			// size (2,2,1) and position (3,4,0) give (4,5,0).
			var offset = this._view.isoSize * 0.5f;
			offset.z = 0;

			return position / (divide ? this._navigation.divider : 1) + (reverseOffset ? -offset : offset);
		}
	}
}
