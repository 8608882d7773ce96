/*
 * Plays the closing sequence of the end-of-level popup as a chain of child animations. It first
 * fades the label. It then runs three parts in parallel: coins fly into the panel, the star flies
 * along a Bezier curve to the location screen's stars panel, and the button, glow and counter fade
 * out. The parallel group finishing and the star's Disappear clip finishing share the _completed
 * flag, so whichever ends second slides the top panel and character away and completes the task.
 * OnComplete returns every touched view to its shown state using positions saved along the way,
 * and Setup must supply the window before execution.
 */
using System;
using DG.Tweening;
using Zalrelor.Sherlock.Game.Component.BezierCurves;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using UnityEngine;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;

namespace Zalrelor.Sherlock.Game.View.UI.Animation.LevelComplete
{
	public class EndLevelPopupWindowCloseAnimation : Zalrelor.Sherlock.Game.View.Animation.Animation, IEndLevelPopupWindowCloseAnimation
	{
		/// <summary>
		/// Event name the coin flight waits for on the star animation; the coin part is not done
		/// until the star raises it.
		/// </summary>
		private const string FLY_COMPLETE = "FlyComplete";

		private IUIController _uiController;
		private IUIEndLevelPopupWindow _window;
		private IUIAnimationFactory _animationFactory;

		/// <summary>
		/// Star anchored position captured before its flight, put back in OnComplete.
		/// </summary>
		private Vector3 _starPosition;
		/// <summary>
		/// Top panel position captured by PlayHideUIAnimation just before sliding it, restored in
		/// OnComplete.
		/// </summary>
		private Vector3 _topUIPosition;

		/// <summary>
		/// Character position captured in PlayHideUIAnimation, and coin panel resting position
		/// captured in OnExcellentHide, both restored in OnComplete.
		/// </summary>
		private Vector3 _characterPosition;
		private Vector3 _coinsInPanelPosition;

		/// <summary>
		/// False until the first of the two completion callbacks arrives; the second sees true and
		/// starts the hide step, so their order does not matter.
		/// </summary>
		private bool _completed;

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="uiController">Контроллер внешнего интерфейса.</param>
		/// <param name="animationFactory">Фабрика анимаций.</param>
		public EndLevelPopupWindowCloseAnimation(IUIController uiController, IUIAnimationFactory animationFactory)
		{
			_uiController = uiController ?? throw new ArgumentNullException("uiController");
			_animationFactory = animationFactory ?? throw new ArgumentNullException("animationFactory");
		}

		/// <summary>
		/// Invoked when the coin flight part finishes, which can be before the whole close
		/// animation ends.
		/// </summary>
		public OnPrizesFlyCompleteCallback onPrizesFlyComplete { get; set; }

		public void Setup(IUIEndLevelPopupWindow window)
		{
			// Setup marks itself complete so the check in DoExecute passes.
			if (window == null) throw new ArgumentNullException("window");

			_window = window;

			SetupComplete();
		}

		protected override void DoExecute()
		{
			// Fails the task if Setup was not called first.
			if (!CheckIsSetupCompletedOrFail()) return;

			var label = _window.animationComponents?.labelExcellentTransform;
			if (label != null)
			{
				// Fades the label to alpha 0 over 0.13 s; the rest of the sequence starts only
				// when this child task completes, in OnExcellentHide.
				var tween = DOTween.To(() => label.alpha, a => label.alpha = a, 0.0F, 0.13F);

				ExecuteChildTask(_animationFactory.CreateTweenAnimation(tween), OnExcellentHide);
			}
			else
			{
				FailWith(AnimationErrorCode.ANIMATED_VIEW_NOT_FOUND, $"EndLevelPopupWindow labelExcellentTransform is not defined!",
					Lang.animationErrorAnimatedViewNotFoundMsg);
			}
		}

		protected override void OnComplete()
		{
			// Restores the shown state: coins, label and stars opaque, glow at scale 1, cover
			// transparent, positions back to saved values; null views are skipped.
			var animations = _window.animationComponents;
			if (animations != null)
			{
				var coinWithCounter = animations.coinInLastCounterTransform;
				if (coinWithCounter != null)
				{
					coinWithCounter.alpha = 1.0F;
				}

				var coinsInPanel = animations.coinWithCounterTransform;
				if (coinsInPanel != null)
				{
					coinsInPanel.alpha = 1.0F;
				}

				var character = animations.characterTransform;
				if (character != null)
				{
					character.position = _characterPosition;
				}

				var glow = animations.glowAnimation;
				if (glow != null)
				{
					glow.scaleX = 1.0F;
					glow.scaleY = 1.0F;
				}
				var cover = animations.coverTransform;
				if (cover != null)
				{
					cover.alpha = 0;
				}
				var labelTransform = animations.labelExcellentTransform;
				if (labelTransform != null)
				{
					labelTransform.alpha = 1.0F;
				}

				var starAnimation = animations.starsAnimation;
				if (starAnimation != null)
				{
					starAnimation.alpha = 1.0F;
				}

				var starTransform = (animations.starsAnimation as UISpineAnimated)?.transform as RectTransform;
				if (starTransform != null)
				{
					starTransform.anchoredPosition = _starPosition;
				}
				var starDisappear = animations.starDisappearEffect;
				if (starDisappear != null) {
					starDisappear.alpha = 1.0F;
				}

				var coinsInPanelTransform = animations.coinsInPanelTransform;
				if (coinsInPanelTransform != null)
				{
					coinsInPanelTransform.position = _coinsInPanelPosition;
				}
			}

			// The top panel returns to the position saved before PlayHideUIAnimation moved it.
			if (_uiController.uiView != null)
			{
				_uiController.uiView.topPanelTransform.position = _topUIPosition;
			}
		}

		/// <summary>
		/// Drops references and resets the flag and saved positions so the instance holds no views
		/// after disposal.
		/// </summary>
		protected override void DoManagedDispose()
		{
			_animationFactory = null;
			_uiController = null;

			_completed = false;

			_window = null;

			_starPosition = new Vector3();
			_topUIPosition = new Vector3();

			_characterPosition = new Vector3();

			onPrizesFlyComplete = null;
		}

		protected override void DoInterrupt()
		{
		}

		private void OnExcellentHide(ITaskResult<ITask<object>, object> taskResult)
		{
			// Returns without effect unless isWorkingPhase is true, so a late child completion
			// does nothing once the task has left its working phase.
			if (!isWorkingPhase) return;

			var animations = _window.animationComponents;
			if (animations != null)
			{
				var factory = _animationFactory;

				var coinsInPanel = animations.coinsInPanelAnimation;
				var starAnimation = animations.starsAnimation;

				var coinsInPanelTransform = animations.coinsInPanelTransform;
				var coinWithCounter = animations.coinInLastCounterTransform;

				var canvasView = _uiController?.uiView;

				var flyCoinsInPanelAnimation = default(Zalrelor.Sherlock.Game.View.Animation.IAnimation);
				var flyToCounterAnimation = default(Zalrelor.Sherlock.Game.View.Animation.IAnimation);

				// The coin flight needs all four views; otherwise FailWith reports which of them
				// are null.
				if (starAnimation != null && coinsInPanel != null && coinsInPanelTransform != null && canvasView != null)
				{
					if (coinWithCounter != null)
					{
						coinWithCounter.alpha = 0;
					}

					var waitForEventAnimation = factory.CreateWaitForEvent(starAnimation, FLY_COMPLETE);

					var coinsFlyAnimation = DOTween.Sequence();

					// The resting position is saved, the panel is shifted off it, and the tween
					// below moves it back.
					_coinsInPanelPosition = coinsInPanelTransform.position;
					var position = _coinsInPanelPosition;
					var coinWithCounterWidth =
						(coinWithCounter as UITransformComponent)?.transform.parent as RectTransform;

					// Example: canvas width 2120, height 1280, panel width 414 shifts x by
					// (2120-1920)*0.5 + 0 = 100 and y by -(1280-1080)*0.5 = -100; 414 is used when
					// the parent rect is missing.
					var panelWidth = coinWithCounterWidth?.rect.width ?? 414.0F;
					position.x += ((canvasView.width - 1920) * 0.5F) + ((414 - panelWidth) * 0.5F) ;
					position.y -= ((canvasView.height - 1080) * 0.5F);

					coinsInPanelTransform.position = position;

					coinsFlyAnimation.AppendCallback(() =>
					{
						coinsInPanel.alpha = 1.0F;
						coinsInPanel.Play("CoinsInPanel", false);
					});
					// Join starts the 0.66 s move at the sequence start, alongside the callback
					// that shows the coins and plays the CoinsInPanel clip.
					coinsFlyAnimation.Join(DOTween.To(() => coinsInPanelTransform.position, p => coinsInPanelTransform.position = p, _coinsInPanelPosition, 0.66F));
					// This part completes only when both the tween ends and the star raises
					// FlyComplete, and then PrizesFlyComplete runs.
					flyCoinsInPanelAnimation = new ParallelAnimation(waitForEventAnimation, factory.CreateTweenAnimation(coinsFlyAnimation));

					flyCoinsInPanelAnimation.AddOnCompleteCallback(PrizesFlyComplete);
				}
				else
				{
					FailWith(AnimationErrorCode.ANIMATED_VIEW_NOT_FOUND,
						$"UIEndLevelPopupWindow animations {(coinsInPanelTransform == null ? "coinsInPanelTransform" : " ")}{(canvasView == null ? "canvas" : " ")}{(starAnimation == null ? "star" : " ")}{(coinsInPanel == null ? "coinsInPanel" : " ")} not found!",
						Lang.animationErrorAnimatedViewNotFoundMsg);
				}

				var starTransform =
					(animations.starsAnimation as UISpineAnimated)?.transform as RectTransform;
				if (starTransform != null)
				{
					var starDisapper = DOTween.Sequence();
					// The callback starts the Disappear clip, whose end calls OnStarPlayComplete;
					// the appended 1 s path tween then moves the star.
					starDisapper.AppendCallback(() =>
					{
						starAnimation.Play("Disappear", OnStarPlayComplete);
					});

					var positionStart = starTransform.position;
					var endPosition =
						(_uiController?.uiView?.locationScreen?.uiView?.starsPanel as UIComponent)?.transform.position;
					if (endPosition != null)
					{
						var positionEnd = (Vector3)endPosition;
						var curvePoints = new System.Collections.Generic.List<BezierPoint>();
						// Start point with both controls on itself.
						curvePoints.Add(new BezierPoint
						{
							handleStyle = HandleType.Broken,
							position = positionStart,
							rightControl = positionStart,
							leftControl = positionStart,
						});
						// The end point's left control lies at the start's height directly under
						// or over the end, so the path arrives vertically; e.g. start (0,0), end
						// (100,300) gives left control (100,0).
						curvePoints.Add(new BezierPoint
						{
							handleStyle = HandleType.Broken,
							position = positionEnd,
							rightControl = Vector3.up * (positionEnd.y - positionStart.y),
							leftControl = positionEnd - Vector3.up * (positionEnd.y - positionStart.y),
						});

						// Saved so OnComplete can return the star to its place.
						_starPosition = starTransform.anchoredPosition;
						var curve = new BezierCurve(curvePoints)
						{
							sampling = 25,
						};

						var tween = starTransform.DoPath(curve, 1.0F, false);
						starDisapper.Append(tween);

						flyToCounterAnimation = factory.CreateTweenAnimation(starDisapper);
					}
					else
					{
						FailWith(AnimationErrorCode.ANIMATED_VIEW_NOT_FOUND,
							$"UIEndLevelPopupWindow animations starsPanel not found!",
							Lang.animationErrorAnimatedViewNotFoundMsg);
					}
				}
				else
				{
					FailWith(AnimationErrorCode.ANIMATED_VIEW_NOT_FOUND,
						$"UIEndLevelPopupWindow animations {(starAnimation == null ? "star" : "starTransform")} not found!",
						Lang.animationErrorAnimatedViewNotFoundMsg);
				}

				var starDisappear = animations.starDisappearEffect;
				if(starDisappear != null)
				{
					// The effect runs on its own; its completion only hides it and never touches
					// _completed.
					starDisappear.Play("DisappearEffect", OnStarDisappearEffectComplete);
					starDisappear.alpha = 1.0F;
				}

				var hideComplete = DOTween.Sequence();
				var buttonTransform = animations.continueButtonTransform;
				var counterTransform = animations.coinWithCounterTransform;
				var glowAnimation = animations.glowAnimation;

				// The button fade is appended; the glow and counter tweens are joined, so all
				// start together and each lasts 0.13 s while the glow scales to 2.
				if (buttonTransform != null)
				{
					hideComplete.Append(DOTween.To(() => buttonTransform.alpha,
						a => buttonTransform.alpha = a, 0.0F, 0.13F));
				}
				if (glowAnimation != null)
				{
					hideComplete.Join(DOTween.To(() => glowAnimation.alpha,
						a => glowAnimation.alpha = a, 0.0F, 0.13F));
					hideComplete.Join(DOTween.To(() => glowAnimation.scaleX,
						s => glowAnimation.scaleX = s, 2.0F, 0.13F));
					hideComplete.Join(DOTween.To(() => glowAnimation.scaleY,
						s => glowAnimation.scaleY = s, 2.0F, 0.13F));
				}
				if (counterTransform != null)
				{
					hideComplete.Join(DOTween.To(() => counterTransform.alpha,
						a => counterTransform.alpha = a, 0.0F, 0.13F));
				}

				var hideCompleteAnimation = _animationFactory.CreateTweenAnimation(hideComplete);

				var groupAnimation = new ParallelAnimation(flyCoinsInPanelAnimation, flyToCounterAnimation,
					hideCompleteAnimation);

				// The group completes when its parts do, and OnCompleteAnimation then counts as
				// one of the two arrivals.
				ExecuteChildTask(groupAnimation, OnCompleteAnimation);
			}
			else
			{
				FailWith(AnimationErrorCode.PLAY_FAILED_UNKNOWN, $"animationComponents is not defined!",
					Lang.animationErrorPlayFailedMsg);
			}
		}

		private void OnCompleteAnimation(ITaskResult<ITask<object>, object> taskResult)
		{
			if (!isWorkingPhase) return;

			// The coin clip is stopped and hidden once the group is done.
			var coinsInPanel = _window?.animationComponents?.coinsInPanelAnimation;
			if (coinsInPanel != null)
			{
				coinsInPanel.Stop();
				coinsInPanel.alpha = 0F;
			}

			if (_completed)
			{
				// Second arrival: the star clip already finished, so the hide step starts.
				PlayHideUIAnimation();
			}
			else
			{
				// First arrival: only marks the flag and waits for OnStarPlayComplete.
				_completed = true;
			}
		}

		private void OnStarPlayComplete(IResult animationResult)
		{
			if (!isWorkingPhase) return;

			// The star is stopped and hidden after its Disappear clip ends.
			var star = _window?.animationComponents?.starsAnimation;
			if (star != null)
			{
				star.Stop();
				star.alpha = 0F;
			}

			// Same two-arrival rule as OnCompleteAnimation; whichever comes second starts the
			// hide.
			if (_completed)
			{
				PlayHideUIAnimation();
			}
			else
			{
				_completed = true;
			}
		}

		private void OnStarDisappearEffectComplete(IResult animationResult)
		{
			if (!isWorkingPhase) return;

			// Hides the effect after its clip ends; it does not affect completion.
			var starDisappear = _window?.animationComponents?.starDisappearEffect;
			if(starDisappear != null)
			{
				starDisappear.Stop();
				starDisappear.alpha = 0F;
			}
		}

		private void PrizesFlyComplete(ITaskResult<ITask<object>, object> taskResult)
		{
			// Forwards the coin part's completion to the subscriber, if any.
			onPrizesFlyComplete?.Invoke();
		}

		private void PlayHideUIAnimation()
		{
			var canvas = _uiController.uiView;
			if (canvas != null)
			{
				// Targets scale with the canvas: height 1080 gives y 150, width 1920 gives x
				// -1168; width 960 gives x -584.
				var uiHideOnHeight = ((150.0F * canvas.height) / 1080.0F);
				var uiHideOnWidth = ((-1168.0F * canvas.width) / 1920.0F);

				var hideUI = DOTween.Sequence();

				var uiTransform = _uiController.uiView?.topPanelTransform;
				var character = _window?.animationComponents?.characterTransform;

				// Append makes the top panel slide first and the character after it, 0.3 s each,
				// 0.6 s in total.
				if (uiTransform != null)
				{
					// Saved before moving so OnComplete can put the panel back.
					_topUIPosition = uiTransform.position;
					hideUI.Append(DOTween.To(() => uiTransform.position, p => uiTransform.position = p,
						new Vector3(0.0F, uiHideOnHeight, 0.0F), 0.3F));
				}

				if (character != null)
				{
					// Saved before moving; the character keeps its y and only x changes.
					_characterPosition = character.position;
					hideUI.Append(DOTween.To(() => character.position, p => character.position = p,
						new Vector3(uiHideOnWidth, _characterPosition.y, 0.0F), 0.3F));
				}

				var hideAnimation = _animationFactory.CreateTweenAnimation(hideUI);

				// Completes this task when the hide tween ends, which triggers OnComplete.
				ExecuteChildTaskAndComplete(hideAnimation);
			}
			else
			{
				// Without the canvas the sizes above cannot be computed, so the task fails.
				FailWith(AnimationErrorCode.PLAY_FAILED_UNKNOWN, $"Canvas view not found!",
					Lang.animationErrorPlayFailedMsg);
			}
		}
	}
}
