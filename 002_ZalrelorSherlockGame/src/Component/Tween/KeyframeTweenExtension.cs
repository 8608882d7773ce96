using System;
using DG.Tweening;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using Spine;
using Spine.Unity;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Tween
{
	/// <summary>
	/// Методы для работы с тем, что активно использует в World of Sherlock из UI Studio.
	/// </summary>
	public static class KeyframeTweenExtension
	{
		/// <summary>
		/// Despite the name, this is seconds per frame at 24 frames per second, so 24 frames equal
		/// 1 second.
		/// </summary>
		private const float FRAMES_PER_SECOND = 1f / 24f;
		/// <summary>
		/// Вставляет твир в определенный ключевой кадр AE.
		/// </summary>
		/// <param name="sequence">Сиквенс, в который вставляется твин.</param>
		/// <param name="tween">Твин, который вставляется.</param>
		/// <param name="framePosition">Позиция ключа, 1-based.</param>
		public static void Insert([NotNull] this Sequence sequence, [NotNull] DG.Tweening.Tween tween,
			int framePosition)
		{
			if (sequence == null)
				throw new ArgumentNullException("sequence");
			if (tween == null)
				throw new ArgumentNullException("tween");

			// Logs on every insert.
			ULog.Info($"Insert tween at: {framePosition.FrameToPosition()} with duration: {tween.Duration()}");
			// Frames are 1-based, so frame 1 maps to 0 seconds and frame 25 maps to 1 second;
			// frame 0 gives a negative time.
			sequence.Insert(framePosition.FrameToPosition(), tween);
		}
		/// <summary>
		/// Вставляет коллбэк в определенный ключевой кадр AE.
		/// </summary>
		/// <param name="sequence">Сиквенс, в который вставляется твин.</param>
		/// <param name="callback">Коллбэк, который вставляется.</param>
		/// <param name="framePosition">Позиция ключа, 1-based.</param>
		public static void InsertCallback([NotNull] this Sequence sequence, [NotNull] TweenCallback callback,
			int framePosition)
		{
			if (sequence == null)
				throw new ArgumentNullException("sequence");
			if (callback == null)
				throw new ArgumentNullException("callback");

			ULog.Info($"InsertCallback at: {framePosition.FrameToPosition()}");
			sequence.InsertCallback(framePosition.FrameToPosition(), callback);
		}
		public static void InsertAlpha([NotNull] this Sequence sequence, [NotNull] Skeleton skeleton,
			int framePosition, float endValue, int frameDuration)
		{
			var tween = skeleton.ToAlpha(endValue, frameDuration.FrameToDuration());

			sequence.Insert(tween, framePosition);
		}
		/// <summary>
		/// The ref frame cursor moves by the duration, so frame 1 plus 12 frames becomes frame 13
		/// for the next step.
		/// </summary>
		public static void AppendScaleAt([NotNull] this Sequence sequence, [NotNull] Transform target,
			ref int framePosition, float scaleX, float scaleY, int frameDuration)
		{
			var tween = Scale(target, scaleX, scaleY, frameDuration);

			sequence.Insert(tween, framePosition);
			framePosition += frameDuration;
		}
		public static void InsertScale([NotNull] this Sequence sequence, [NotNull] Transform target,
			int framePosition, float scaleX, float scaleY, int frameDuration)
		{
			var tween = Scale(target, scaleX, scaleY, frameDuration);
			sequence.Insert(tween, framePosition);
		}
		public static void InsertMoveX([NotNull] this Sequence sequence, [NotNull] Transform target,
			int framePosition, float targetPosition, float speedUnitsPerFrame)
		{
			if (sequence == null)
				throw new ArgumentNullException("sequence");
			if (target == null)
				throw new ArgumentNullException("target");

			// The distance is measured from the current X when the sequence is built, not when it
			// plays.
			var moveDuration = GetMoveDuration(target.position.x, targetPosition, speedUnitsPerFrame);
			var tween = target.DOMoveX(targetPosition, moveDuration);

			sequence.Insert(tween, framePosition);
		}
		/// <summary>
		/// Вставляет долетание по оси X в сиквенс.
		/// </summary>
		/// <param name="sequence">Сиквенс.</param>
		/// <param name="target">Цель.</param>
		/// <param name="framePosition">Позиция кадра, 1-based.</param>
		/// <param name="targetPosition">Конечная позиция.</param>
		/// <param name="frameDuration">Длительность долетания в кадрах.</param>
		public static void InsertMoveX([NotNull] this Sequence sequence, [NotNull] Transform target,
			int framePosition, float targetPosition, int frameDuration)
		{
			if (sequence == null)
				throw new ArgumentNullException("sequence");
			if (target == null)
				throw new ArgumentNullException("target");

			var tween = target.DOMoveX(targetPosition, frameDuration.FrameToDuration());
			sequence.Insert(tween, framePosition);
		}

		public static void AppendMoveX([NotNull] this Sequence sequence, [NotNull] Transform target,
			ref int framePosition, float targetPosition, int frameDuration)
		{
			if (sequence == null)
				throw new ArgumentNullException("sequence");
			if (target == null)
				throw new ArgumentNullException("target");

			var tween = target.DOMoveX(targetPosition, frameDuration.FrameToDuration());

			sequence.Insert(tween, framePosition);
			framePosition += frameDuration;
		}
		private static float FrameToPosition(this int frame)
		{
			return (frame - 1).FrameToDuration();
		}
		private static float FrameToDuration(this int numFrames)
		{
			return ((float)numFrames).FrameToDuration();
		}

		private static Tweener Scale([NotNull] Transform target, float scaleX, float scaleY, int frameDuration)
		{
			if (target == null)
				throw new ArgumentNullException("target");

			// Z scale is always forced to 1.
			return target.DOScale(new Vector3(scaleX, scaleY, 1), frameDuration.FrameToDuration());
		}
		private static float FrameToDuration(this float numFrames)
		{
			return numFrames * FRAMES_PER_SECOND;
		}

		/// <summary>
		/// Определяет длительность перемещения в секундах.
		/// </summary>
		/// <param name="startPosition">Начальная позиция.</param>
		/// <param name="endPosition">Конечная позиция.</param>
		/// <param name="speedUnitsPerFrame">Скорость, в юнитах за кадр.</param>
		private static float GetMoveDuration(float startPosition, float endPosition, float speedUnitsPerFrame)
		{
			var distance = Mathf.Abs(endPosition - startPosition);
			// The speed is used per frame as given; the division yields a frame count, which is
			// then converted to seconds. For example, 6 units at 0.5 per frame gives 12 frames, or
			// 0.5 seconds. A speed of zero gives infinity.
			var speedUnitsPerSecond = speedUnitsPerFrame;

			return (distance / speedUnitsPerSecond).FrameToDuration();
		}
	}
}
