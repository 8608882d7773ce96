/*
 * Keeps the animation bookkeeping for embedded script calls and leaves task creation to subclasses
 * through the abstract Do methods. SetupAnim turns a script options table into an animation and
 * parks it under an entity name. The next Walk, Say or ApplyAnim for that name takes it out, so
 * each setup is used once. A setup marked const is also kept by Walk or Say in a dictionary for
 * that action and reused by later calls of the same action until ResetAnim removes it. The class
 * also supplies the logging helpers the subclass uses for its failures.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using MoonSharp.Interpreter;

namespace Zalrelor.Sherlock.Game.Controller.EmbeddedScript {
	public abstract class EmbeddedScriptApiBase : Disposable {
		#region Constants

		/// <summary>
		/// Option keys recognized in the SetupAnim table. Any other key is logged and skipped.
		/// </summary>
		private const string ANIM_OPTION_VARIANT = "variant";
		private const string ANIM_OPTION_CONST = "const";

		#endregion

		#region Private properties

		/// <summary>
		/// Released in WillDispose.
		/// </summary>
		[CanBeNull]
		private IAnimationModelFactory _animationModelFactory;
		/// <summary>
		/// Const animations consumed by Say, keyed by entity name. The dictionary is created on
		/// first need and is separate from the Walk one, so a const setup used by Say does not
		/// affect Walk.
		/// </summary>
		[CanBeNull]
		private Dictionary<string, IEntityAnimation> _setUpAnimations;
		[CanBeNull]
		private Dictionary<string, IEntityAnimation> _sayConstAnimations;
		[CanBeNull]
		private Dictionary<string, IEntityAnimation> _walkConstAnimations;

		#endregion

		#region Ctors

		public EmbeddedScriptApiBase([NotNull] IAnimationModelFactory animationModelFactory) {
			if (animationModelFactory == null)
				throw new ArgumentNullException(nameof(animationModelFactory));

			this._animationModelFactory = animationModelFactory;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Resolving the animation first consumes any pending setup for this character before the
		/// subclass queues the walk.
		/// </summary>
		public void Walk(string characterUid, string toPointUid,
			float speedMultiply = 1f,
			bool isPlayAnimation = true) {
			var animation = GetAnimationWithCheckForConst(characterUid, ref _walkConstAnimations);
			DoWalk(characterUid, toPointUid, animation, speedMultiply, isPlayAnimation);
		}

		public void Say(string characterUid,
			string emotionUid,
			string textKey,
			string collocutorUid = null,
			string nameKey = null,
			string collocutorEmotionUid = null,
			bool isPlayAnimation = true) {
			var animation = GetAnimationWithCheckForConst(characterUid, ref _sayConstAnimations);
			DoSay(characterUid, emotionUid, textKey, animation, collocutorUid, nameKey, collocutorEmotionUid, isPlayAnimation);
		}

		/// <summary>
		/// Example: SetupAnim("A", "x", {variant = "v", const = true}) creates animation x with
		/// entry name v, marks it const and parks it under A. A second SetupAnim for A before
		/// anything consumes the first is logged and ignored. A null entityName makes the
		/// dictionary throw ArgumentNullException, which is logged.
		/// </summary>
		public void SetupAnim(string entityName,
			string animationUid,
			Table options = null) {
			try {
				if (this._setUpAnimations?.ContainsKey(entityName) ?? false) {
					DiagLog("Animation already setup for entity <" + entityName + ">");
				} else {
					string entryName = null;
					bool isConst = false;
					IEntityAnimation animation;

					if (options != null) {
						foreach (var option in options.Pairs) {
							string key = option.Key.String;
							switch (key) {
								case ANIM_OPTION_VARIANT:
									entryName = option.Value.String;
									break;
								case ANIM_OPTION_CONST:
									isConst = option.Value.Boolean;
									break;
								default:
									// Keys whose string form is null or empty get a separate
									// message that shows the raw key.
									if (!string.IsNullOrEmpty(key))
										DiagLog("Unknown option <" + key + "> in SetupAnim");
									else
										DiagLog("Invalid option key <" + option.Key + ">");
									break;
							}
						}
					}

					animation = this._animationModelFactory.CreateAnimation(animationUid, entryName, isConst);

					// The dictionary is created lazily and set back to null by ClearAnimations.
					if (this._setUpAnimations == null)
						this._setUpAnimations = new Dictionary<string, IEntityAnimation>();

					this._setUpAnimations.Add(entityName, animation);
					this.Trace("SetupAnim <" + entityName + ">: " + animation);
				}
			} catch (Exception e) {
				DiagLog(e);
			}
		}

		/// <summary>
		/// Consumes a pending setup but never stores it as const, even when it is marked const. The
		/// animation may be null.
		/// </summary>
		public void ApplyAnim(string characterUid) {
			var animation = GetAnimation(characterUid);
			DoApplyAnim(characterUid, animation);
		}

		/// <summary>
		/// Drops the stored const animations for both Walk and Say before delegating. A pending
		/// setup that has not been consumed stays in place.
		/// </summary>
		public void ResetAnim(string characterUid) {
			if (this._sayConstAnimations != null && this._sayConstAnimations.ContainsKey(characterUid))
				this._sayConstAnimations.Remove(characterUid);

			if (this._walkConstAnimations != null && this._walkConstAnimations.ContainsKey(characterUid))
				this._walkConstAnimations.Remove(characterUid);

			DoResetAnim(characterUid);
		}

		/// <summary>
		/// Example: message "m" with exception e logs "m" followed by e's text on the next line.
		/// Without a message, only e's text is logged. methodName is forwarded, so the caller's
		/// name is kept.
		/// </summary>
		protected void DiagLog(Exception e,
			string message = null,
			[System.Runtime.CompilerServices.CallerMemberName] string methodName = null) {
			this.DiagLog((string.IsNullOrEmpty(message) ? string.Empty : message + "\n") + e, methodName);
		}

		protected void DiagLog(string message,
			[System.Runtime.CompilerServices.CallerMemberName] string methodName = null) {
			ULog.Error("Error in ES API method " + methodName + "(): " + message);
		}

		protected void LogInfo(string message,
			[System.Runtime.CompilerServices.CallerMemberName] string methodName = null) {
			ULog.Info("Info in ES API method " + methodName + "(): " + message);
		}

		protected void LogWarn(string message,
			[System.Runtime.CompilerServices.CallerMemberName] string methodName = null) {
			ULog.Info("Warning in ES API method " + methodName + "(): " + message);
		}

		/// <summary>
		/// Clears the dictionary and sets the field to null through ref, so that the lazy creation
		/// runs again on next use.
		/// </summary>
		protected void ClearAnimations(ref Dictionary<string, IEntityAnimation> dictionary) {
			if (dictionary != null) {
				dictionary.Clear();
				dictionary = null;
			}
		}

		protected void ClearAnimations() {
			this.ClearAnimations(ref this._setUpAnimations);
			this.ClearAnimations(ref this._sayConstAnimations);
			this.ClearAnimations(ref this._walkConstAnimations);
		}

		/// <summary>
		/// Prefixes the runtime type name, so the subclass appears in trace lines.
		/// </summary>
		protected void Trace(LogSection section, string message) {
			LogUtil.Trace(section, this.GetType().Name + " - " + message);
		}

		protected abstract void DoWalk(string characterUid,
			string toPointUid,
			IEntityAnimation animation,
			float speedMultiply = 1f,
			bool isPlayAnimation = true);

		protected abstract void DoSay(string characterUid,
			string emotionUid,
			string textKey,
			IEntityAnimation animation = null,
			string collocutorUid = null,
			string nameKey = null,
			string collocutorEmotionUid = null,
			bool isPlayAnimation = true);

		protected abstract void DoApplyAnim(string characterUid, IEntityAnimation animation);

		protected abstract void DoResetAnim(string characterUid);

		#endregion

		#region Private methods

		/// <summary>
		/// Releases the factory and every parked and const animation.
		/// </summary>
		protected override void WillDispose() {
			base.WillDispose();
			this._animationModelFactory = null;
			this.ClearAnimations();
		}

		/// <summary>
		/// One-shot lookup: a found setup is removed, so it is returned only once. Returns null
		/// when there is no dictionary or no entry.
		/// </summary>
		private IEntityAnimation GetAnimation(string entityName) {
			IEntityAnimation animation = null;
			if (this._setUpAnimations?.TryGetValue(entityName, out animation) == true)
				this._setUpAnimations.Remove(entityName);

			return animation;
		}

		/// <summary>
		/// A pending setup takes precedence and, when const, is also stored in the given
		/// dictionary. Without a pending setup, the stored const animation is returned, if any.
		/// Example: const setup x, then Say twice, uses x both times; a non-const setup y before a
		/// third Say uses y once, and x stays for the fourth.
		/// </summary>
		private IEntityAnimation GetAnimationWithCheckForConst(string entityName,
			ref Dictionary<string, IEntityAnimation> dictionary) {
			IEntityAnimation animation = this.GetAnimation(entityName);

			if (dictionary != null) {
				if (animation != null) {
					if (animation.isConst) {
						// A const animation already stored for this entity is replaced.
						dictionary[entityName] = animation;
					}
				} else {
					dictionary.TryGetValue(entityName, out animation);
				}
			} else if (animation != null && animation.isConst) {
				// Assigning through ref sets the caller's field, so the first const animation
				// brings the dictionary into existence.
				dictionary = new Dictionary<string, IEntityAnimation>();
				dictionary.Add(entityName, animation);
			}

			return animation;
		}

		private void Trace(string message) {
			this.Trace(LogSection.EmbeddedScript, message);
		}

		#endregion
	}
}
