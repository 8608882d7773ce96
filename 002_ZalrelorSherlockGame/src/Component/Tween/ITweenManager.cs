/*
 * Handles DOTween tweens: plays a tween with a completion callback, checks whether a possibly null
 * tween is playing, kills it, and steps tweens by hand with scaled and unscaled frame deltas in
 * seconds.
 */
using DG.Tweening;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Component.Tween
{
	public interface ITweenManager
	{
		void Initialize();

		bool IsPlaying([CanBeNull] global::DG.Tweening.Tween tween);
		void Play([NotNull] global::DG.Tweening.Tween tween, TweenCallback onComplete);
		void Kill([NotNull] global::DG.Tweening.Tween tween);

		void ManualUpdate(float deltaTimeSeconds, float unscaledDeltaTimeSeconds);
	}
}
