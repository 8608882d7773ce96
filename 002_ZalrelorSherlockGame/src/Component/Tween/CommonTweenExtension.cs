/*
 * Builds DOTween tweens for transforms, Spine skeletons and position wrappers, and places them in
 * sequences at explicit times. The Append methods take a time cursor by ref, insert the tween at
 * it and advance it by the duration, so chained calls run back to back. The Insert methods place a
 * tween at a fixed time and leave any cursor alone. The DoMove overloads tween from a start value
 * fixed by the caller rather than one read each frame, and SetEase applies an optional easing
 * component.
 */
using System;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation;
using JetBrains.Annotations;
using Spine;
using UnityEngine;
using Logger = Zalrelor.UnityCoreLib.Core.Logger.ULog;

namespace Zalrelor.Sherlock.Game.Component.Tween
{
	public static class CommonTweenExtension
	{
		/// <summary>
		/// Возвращает твинер на изменения значения альфа-канала для слинга.
		/// </summary>
		public static Tweener ToAlpha([NotNull] this Skeleton target, float endValue, float durationSeconds)
		{
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}

			// SetTarget ties the tween to the skeleton, so DOTween calls that look tweens up by
			// target, such as DOTween.Kill(skeleton), reach it.
			return DOTween.To(() => target.A, x => target.A = x, endValue, durationSeconds).SetTarget(target);
		}

		[NotNull]
		public static Sequence AppendScale([NotNull] this Sequence sequence,
			[NotNull] Transform transform, ref float position, float scale, float durationSeconds)
		{
			// Position 0.5 with duration 0.25 starts the scale at 0.5 s and leaves the cursor at
			// 0.75 for the next Append call.
			sequence.Insert(position, transform.DOScale(scale, durationSeconds));
			position += durationSeconds;

			return sequence;
		}

		[NotNull]
		public static Sequence AppendMove([NotNull] this Sequence sequence,
			[NotNull] Transform transform, ref float position, Vector3 endPosition, float durationSeconds)
		{
			sequence.Insert(position, transform.DOMove(endPosition, durationSeconds));
			position += durationSeconds;

			return sequence;
		}

		[NotNull]
		public static Sequence AppendMoveX([NotNull] this Sequence sequence,
			[NotNull] Transform transform, ref float position, float endPositionX, float durationSeconds)
		{
			sequence.Insert(position, transform.DOMoveX(endPositionX, durationSeconds));
			position += durationSeconds;

			return sequence;
		}

		[NotNull]
		public static Sequence AppendRotation([NotNull] this Sequence sequence,
			[NotNull] Transform transform, ref float position, Vector3 rotation, float durationSeconds)
		{
			sequence.Insert(position, transform.DORotate(rotation, durationSeconds));
			position += durationSeconds;

			return sequence;
		}

		[NotNull]
		public static Sequence InsertMoveX([NotNull] this Sequence sequence,
			[NotNull] Transform transform, float position, float endPositionX, float durationSeconds)
		{
			return sequence.Insert(position, transform.DOMoveX(endPositionX, durationSeconds));
		}

		[NotNull]
		public static Sequence InsertScale([NotNull] this Sequence sequence,
			[NotNull] Transform transform, float position, float scale, float durationSeconds)
		{
			return sequence.Insert(position, transform.DOScale(scale, durationSeconds));
		}

		[NotNull]
		public static Sequence InsertMove([NotNull] this Sequence sequence,
			[NotNull] Transform transform, float position, Vector3 endPosition, float durationSeconds)
		{
			return sequence.Insert(position, transform.DOMove(endPosition, durationSeconds));
		}

		[NotNull]
		public static Sequence InsertRotation([NotNull] this Sequence sequence,
			[NotNull] Transform transform, float position, Vector3 rotation, float durationSeconds)
		{
			sequence.Insert(position, transform.DORotate(rotation, durationSeconds));
			return sequence;
		}

		/// <param name="rotationZDelta">На сколько нужно повернуть относительно текущего положения.</param>
		[NotNull]
		public static Sequence InsertRotation([NotNull] this Sequence sequence, [NotNull] Transform transform,
			float position, float rotationZDelta, float durationSeconds)
		{
			// Current angles are read when the sequence is built, not when it plays: z of 30 with
			// a delta of 90 targets z 120, even if the transform turns before the tween starts.
			var rotation = transform.rotation.eulerAngles;

			sequence.Insert(position, transform.DORotate(rotation + new Vector3(0, 0, rotationZDelta), durationSeconds));
			return sequence;
		}

		[NotNull]
		public static Tweener DoMove([NotNull] this IGameObjectContainer target, Vector3 startValue, Vector3 endValue,
			float durationSeconds)
		{
			return DOTween.To(
				() => startValue,
				x =>
				{
					// The object is looked up on every step and skipped when null, so the tween
					// keeps running without error after the object is gone.
					var gameObject = target.GetGameObject();
					if (gameObject != null)
					{
						gameObject.position = x;
					}
				},
				endValue, durationSeconds);
		}

		[NotNull]
		public static Tweener DoMove([NotNull] this IPositionObject target, Vector3 endValue, float durationSeconds)
		{
			// Reads the current position once, at creation, as the fixed start.
			return target.DoMove(target.position, endValue, durationSeconds);
		}

		[NotNull]
		public static Tweener DoMove([NotNull] this IPositionObject target, Vector3 startValue, Vector3 endValue,
			float durationSeconds)
		{
			return DOTween.To(() => startValue, x => target.position = x, endValue, durationSeconds);
		}

		[CanBeNull]
		public static Tweener SetEase([CanBeNull] this Tweener tweener, [CanBeNull] IEasingComponent easing)
		{
			// Either argument may be null; the tweener is then returned unchanged, so calls can
			// chain without checks.
			if (tweener != null && easing != null)
			{
				easing.SetEase(tweener);
			}

			return tweener;
		}
	}
}
