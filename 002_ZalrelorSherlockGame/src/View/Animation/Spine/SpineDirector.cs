/*
 * Plays named animations in isometric directions on a Spine skeleton that an
 * ISpineSkeletonProvider picks for each animation, direction and skeleton variant, always on track
 * 0. Each play can switch the current skeleton animation, and switching moves the End, Event and
 * Complete handlers to the new one and stops the old one. Callbacks from the callback overload of
 * Play are stored per track entry and called once: Complete gives a success result and End gives
 * an interrupted error. Spine events are forwarded by name to an optional dispatcher. Changing the
 * skeleton variant drops the current skeleton, so the next play asks the provider again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;
using Spine;
using Spine.Unity;
using Event = Spine.Event;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
  public class SpineDirector: Zalrelor.UnityCoreLib.Core.Disposable, ISpineDirector
  {
    /// <summary>
    /// Variant passed to the provider on each play; SetAnimationPosition writes this field
    /// directly, skipping the property setter that would drop the current skeleton.
    /// </summary>
    private string _skeletonVariant;
    /// <summary>
    /// Always assign through currentAnimation rather than this field, so the event handlers move
    /// with it.
    /// </summary>
    private ISpineSkeletonAnimation _currentAnimation;
    private ISpineSkeletonProvider _skeletonProvider;
    /// <summary>
    /// Pending completion callbacks keyed by track entry; the two dictionaries gain and lose each
    /// key together, so a key found in this one is also in _playAnimationName.
    /// </summary>
    private Dictionary<TrackEntry, DidComplete<string>> _playOnComplete;
    private Dictionary<TrackEntry, string> _playAnimationName;

    /// <summary>
    /// The setter does nothing for the same instance; otherwise it unhooks and stops the old
    /// skeleton, hooks the new one, and then reports every pending callback as interrupted.
    /// </summary>
    [CanBeNull]
    private ISpineSkeletonAnimation currentAnimation
    {
      get => this._currentAnimation;
      set
      {
        if (this._currentAnimation == value)
          return;
        List<TrackEntry> interrupted = null;
        if (this._currentAnimation != null)
        {
          this._currentAnimation.End -= new AnimationState.TrackEntryDelegate(this.OnEnd);
          this._currentAnimation.Event -= new AnimationState.TrackEntryEventDelegate(this.OnEvent);
          this._currentAnimation.Complete -= new AnimationState.TrackEntryDelegate(this.OnComplete);
          // Handlers are detached before the stop, so the interruption this stop raises never
          // reaches them; pending entries are reported as interrupted once the new skeleton is set.
          this.Stop();
          if (this._playOnComplete != null)
            interrupted = new List<TrackEntry>(this._playOnComplete.Keys);
        }
        this._currentAnimation = value;
        if (value != null)
        {
          value.End += new AnimationState.TrackEntryDelegate(this.OnEnd);
          value.Event += new AnimationState.TrackEntryEventDelegate(this.OnEvent);
          value.Complete += new AnimationState.TrackEntryDelegate(this.OnComplete);
        }
        if (interrupted != null)
        {
          foreach (TrackEntry entry in interrupted)
            this.OnEnd(entry);
        }
      }
    }

    private ISpineEventDispatcher _eventDispatcher;

    public ISpineEventDispatcher eventDispatcher
    {
      get
      {
        return this._eventDispatcher;
      }
      set
      {
        this._eventDispatcher = value;
      }
    }

    public string currentAnimationName
    {
      get
      {
        // Null when there is no current skeleton or track 0 is empty; otherwise the stored uid is
        // mapped back to a state name.
        string animationUid = this.currentAnimation != null ? this.currentAnimation.GetCurrentAnimationUid(0) : null;
        return animationUid != null ? IsoViewStateNameGenerator.GetStateName(animationUid) : null;
      }
    }

    public string currentSkeletonVariant
    {
      get
      {
        return this._skeletonVariant;
      }
      set
      {
        // Setting the same variant keeps the current skeleton; a new one clears it, which stops
        // playback and interrupts pending callbacks.
        if (this._skeletonVariant == value)
          return;
        this._skeletonVariant = value;
        this.currentAnimation = null;
      }
    }

    public SpineDirector([NotNull] ISpineSkeletonProvider skeletonProvider)
    {
      if (skeletonProvider == null)
        throw new ArgumentNullException(nameof (skeletonProvider));
      this._skeletonProvider = skeletonProvider;
      this._playOnComplete = new Dictionary<TrackEntry, DidComplete<string>>();
      this._playAnimationName = new Dictionary<TrackEntry, string>();
      // Adopts whatever skeleton the provider reports as current, which may be null until the
      // first play.
      this.currentAnimation = skeletonProvider.GetCurrentSkeletonAnimation();
    }

    public float GetAnimationDuration(
      string animationName,
      IsoDirection direction,
      string skeletonVariant)
    {
      if (string.IsNullOrEmpty(animationName))
        throw new ArgumentNullOrEmptyException(nameof (animationName), animationName);
      // Uses the given variant, not the current one.
      return this._skeletonProvider.GetAnimationDuration(animationName, direction, skeletonVariant);
    }

    public void Play(
      string animationName,
      IsoDirection direction,
      bool loop,
      float speedMultiply = 1f,
      bool ignoreMixing = false,
      float animationPosition = -1f)
    {
      this.DoPlayAndUpdate(animationName, direction, this._skeletonVariant, loop, animationPosition, speedMultiply, ignoreMixing);
    }

    public void Play(
      string animationName,
      IsoDirection direction,
      DidComplete<string> onComplete,
      float speedMultiply = 1f,
      bool ignoreMixing = false,
      float animationPosition = -1f)
    {
      // Always non-looping, so the entry reaches Complete and the callback fires after one pass; a
      // null callback just plays the animation.
      TrackEntry trackEntry = this.DoPlay(animationName, direction, this._skeletonVariant, false, animationPosition, speedMultiply, ignoreMixing);
      if (onComplete != null && trackEntry != null)
      {
        // Registered before the immediate update, so a completion raised by that update still
        // finds the entry.
        this._playOnComplete[trackEntry] = onComplete;
        this._playAnimationName[trackEntry] = animationName;
      }
      // A zero-length update applies the new state at once instead of waiting for the next regular
      // update.
      this._currentAnimation.ImmediateUpdate();
    }

    /// <summary>
    /// Shows the animation frozen at a fraction of its length: for an animation whose end is 2
    /// seconds, position 0.5 sets track time to 1 second and then time scale to 0.
    /// </summary>
    public void SetAnimationPosition(
      string animationName,
      IsoDirection direction,
      bool loop,
      string skeletonVariant,
      float animationPosition)
    {
      this._skeletonVariant = skeletonVariant;
      this.DoPlayAndStop(animationName, direction, skeletonVariant, loop, animationPosition);
    }

    public void Stop(float mixDurationSeconds = 0.0f)
    {
      // Replaces the track 0 entry with an empty animation mixed out over the given seconds; once
      // Spine raises End for the replaced entry, its pending callback gets an interrupted error.
      // Does nothing without a current skeleton.
      this.currentAnimation?.SetEmptyAnimationState(0, mixDurationSeconds);
    }

    public bool HasAnimation(string animationName, IsoDirection direction)
    {
      // Checks against the current variant.
      return this._skeletonProvider.HasSkeletonWithAnimation(animationName, direction, this._skeletonVariant);
    }

    public void SetSkin(string skinName)
    {
      if (string.IsNullOrEmpty(skinName))
        throw new ArgumentNullOrEmptyException(nameof (skinName), skinName);
      this._currentAnimation?.SetSkin(skinName);
    }

    public string[] GetAnimationUids()
    {
      return this._skeletonProvider.GetAnimationUids();
    }

    public override string ToString()
    {
      // The name part comes out empty once disposal has dropped the provider.
      return "SpineDirector{entityName=" + this._skeletonProvider?.name.GetStringRepresentation(false) + "}";
    }

    protected override void DoManagedDispose()
    {
      // Pending callbacks are dropped without being called; cleared first, so releasing the
      // skeleton below does not report them.
      this._playOnComplete = null;
      this.currentAnimation = null;
      this._skeletonProvider = null;
      this._playAnimationName?.Clear();
      this._playAnimationName = null;
      this._skeletonVariant = null;
    }

    /// <summary>
    /// Spine raises End when an entry is replaced, cleared or disposed; an entry whose Complete
    /// already fired is no longer registered, so it is not reported twice.
    /// </summary>
    private void OnEnd(TrackEntry entry)
    {
      this.CallOnComplete(entry, this.CreateError(AnimationErrorCode.ANIMATION_INTERRUPTED, Lang.animationErrorAnimationInterruptedMsg, "Spine animation <" + entry + "> was interrupted"));
    }

    /// <summary>
    /// Raised at the end of each pass; the null error makes the result a success.
    /// </summary>
    private void OnComplete(TrackEntry entry)
    {
      this.CallOnComplete(entry);
    }

    private void OnEvent(TrackEntry trackEntry, Event @event)
    {
      if (this._eventDispatcher == null)
        return;
      // Only the event name is forwarded; events are dropped while no dispatcher is set.
      this._eventDispatcher.DispatchEvent(@event.Data.Name);
    }

    /// <summary>
    /// Entries not registered, such as looping plays or frozen positions, are ignored.
    /// </summary>
    private void CallOnComplete(TrackEntry entry, IError error = null)
    {
      if (!this._playOnComplete.ContainsKey(entry))
        return;
      DidComplete<string> didComplete = this._playOnComplete[entry];
      string animationUid = this._playAnimationName[entry];
      // Both entries are removed before the callback runs, so a callback that plays or stops again
      // cannot get the same entry reported a second time.
      this._playOnComplete.Remove(entry);
      this._playAnimationName.Remove(entry);
      if (didComplete == null)
        return;
      // The result carries the animation name given to Play, not the directional uid.
      didComplete(new Result<string>(animationUid, error));
    }

    private TrackEntry DoPlayAndUpdate(
      string animationName,
      IsoDirection direction,
      string skeletonVariant,
      bool loop,
      float position = -1f,
      float speedMultiply = 1f,
      bool ignoreMixing = false)
    {
      TrackEntry trackEntry = this.DoPlay(animationName, direction, skeletonVariant, loop, position, speedMultiply, ignoreMixing);
      this._currentAnimation.ImmediateUpdate();
      return trackEntry;
    }

    private void DoPlayAndStop(
      string animationName,
      IsoDirection direction,
      string skeletonVariant,
      bool loop,
      float position = -1f,
      float speedMultiply = 1f,
      bool ignoreMixing = false)
    {
      // Time scale 0 is set after the update, so the entry is posed at its position and then stays
      // there.
      this.DoPlayAndUpdate(animationName, direction, skeletonVariant, loop, position, speedMultiply, ignoreMixing).TimeScale = 0.0f;
    }

    private TrackEntry DoPlay(
      string animationName,
      IsoDirection direction,
      string skeletonVariant,
      bool loop,
      float position = -1f,
      float speedMultiply = 1f,
      bool ignoreMixing = false)
    {
      if (string.IsNullOrEmpty(animationName))
        throw new ArgumentNullOrEmptyException(nameof (animationName), animationName);
      ISpineSkeletonAnimation skeletonAnimation = this._skeletonProvider.GetSkeletonAnimation(animationName, direction, skeletonVariant);
      if (skeletonAnimation == null)
        throw new ArgumentException("Animation <" + animationName + "> not found", nameof (animationName));
      // Accepts 0 to 1, or -1 within 0.0001: -1 passes, -0.5 throws since its distance from -1 is
      // 0.5.
      if ((double) position < 0.0 || (double) position > 1.0)
      {
        float num = Math.Abs(position - -1f);
        if ((double) num > 9.99999974737875E-05)
          throw new ArgumentOutOfRangeException(nameof (position), position, "Animation position should be between 0 and 1, or equal -1.");
      }
      // Switching here hooks the new skeleton and interrupts any callback still pending on the old
      // one.
      this.currentAnimation = skeletonAnimation;
      IsoDirection direction1;
      bool initialFlipX = this._currentAnimation.initialFlipX;
      // A reflected direction plays the mirrored direction's animation and flips X against the
      // skeleton's initial flip, so a skeleton authored flipped stays consistent.
      if (direction.IsReflection())
      {
        direction1 = direction.GetReflectedDirection();
        skeletonAnimation.flipX = !initialFlipX;
      }
      else
      {
        direction1 = direction;
        skeletonAnimation.flipX = initialFlipX;
      }
      string uid = IsoViewStateNameGenerator.GetUid(animationName, direction1);
      TrackEntry trackEntry;
      // A position of 0 or more starts at that fraction with no mix; otherwise ignoreMixing gives
      // a zero mix, and the default uses the mix from Spine's state data.
      if ((double) position >= 0.0)
        trackEntry = skeletonAnimation.SetAnimationState(0, uid, position, loop);
      else if (ignoreMixing)
        trackEntry = skeletonAnimation.SetAnimationState(0, uid, loop, 0.0f);
      else
        trackEntry = skeletonAnimation.SetAnimationState(0, uid, loop);
      // The time scale multiplies playback speed; 2 plays twice as fast.
      trackEntry.TimeScale = speedMultiply;
      return trackEntry;
    }

    private IError CreateError(
      int code,
      ILocalizedString localizedMessage,
      string message = null,
      [CallerMemberName] string methodName = null,
      IError parentError = null)
    {
      // The caller name is filled in by the compiler, so errors name the method that raised them.
      return ResultUtil.CreateError(AnimationErrorCode.domain, code, localizedMessage, message, "SpineDirector", methodName, parentError);
    }

    [Conditional("DEBUG")]
    private void Trace(string message)
    {
    }
  }
}
