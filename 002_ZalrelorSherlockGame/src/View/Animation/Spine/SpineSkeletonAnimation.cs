/*
 * Wraps one Spine skeleton component and its AnimationState for SpineDirector. Event subscriptions
 * and track changes go straight to the AnimationState, flipping is stored as the sign of the
 * skeleton's ScaleX, and ImmediateUpdate runs the updater with zero elapsed time. The initial flip
 * flags are fixed at construction, and disposal drops every reference.
 */
using System;
using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;
using Spine;
using Spine.Unity;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
  public class SpineSkeletonAnimation : Zalrelor.UnityCoreLib.Core.Disposable, ISpineSkeletonAnimation
  {
    private ISkeletonAnimation _skeletonAnimation;
    private IAnimationStateComponent _stateComponent;
    private ISpineAnimationUpdater _updater;
    private bool _initialFlipX;
    private bool _initialFlipY;

    public ISkeletonAnimation skeletonAnimation => this._skeletonAnimation;

    /// <summary>
    /// Subscriptions go directly to Spine's AnimationState; if it is missing, add and remove throw
    /// InvalidOperationException.
    /// </summary>
    public event AnimationState.TrackEntryDelegate End
    {
      add
      {
        if (!this.RequireAnimationState("add event"))
          return;
        this._stateComponent.AnimationState.End += value;
      }
      remove
      {
        if (!this.RequireAnimationState("remove event"))
          return;
        this._stateComponent.AnimationState.End -= value;
      }
    }

    public event AnimationState.TrackEntryEventDelegate Event
    {
      add
      {
        if (!this.RequireAnimationState("add event"))
          return;
        this._stateComponent.AnimationState.Event += value;
      }
      remove
      {
        if (!this.RequireAnimationState("remove event"))
          return;
        this._stateComponent.AnimationState.Event -= value;
      }
    }

    public event AnimationState.TrackEntryDelegate Complete
    {
      add
      {
        if (!this.RequireAnimationState("add event"))
          return;
        this._stateComponent.AnimationState.Complete += value;
      }
      remove
      {
        if (!this.RequireAnimationState("remove event"))
          return;
        this._stateComponent.AnimationState.Complete -= value;
      }
    }

    /// <summary>
    /// Negative ScaleX means mirrored; the getter returns false without a skeleton, while the
    /// setter throws. Setting writes exactly 1 or -1.
    /// </summary>
    public bool flipX
    {
      get => this._skeletonAnimation.Skeleton?.ScaleX < 0.0;
      set
      {
        if (this._skeletonAnimation.Skeleton == null)
          throw new InvalidOperationException("Skeleton is null");
        this._skeletonAnimation.Skeleton.ScaleX = value ? -1f : 1f;
      }
    }

    public bool initialFlipX => this._initialFlipX;

    public bool initialFlipY => this._initialFlipY;

    /// <summary>
    /// The initial flip flags are the baseline SpineDirector flips against for reflected
    /// directions.
    /// </summary>
    public SpineSkeletonAnimation([NotNull] ISkeletonAnimation skeletonAnimation, [NotNull] IAnimationStateComponent stateComponent, [NotNull] ISpineAnimationUpdater updater, bool initialFlipX, bool initialFlipY)
    {
      this._skeletonAnimation = skeletonAnimation ?? throw new ArgumentNullException(nameof (skeletonAnimation));
      this._stateComponent = stateComponent ?? throw new ArgumentNullException(nameof (stateComponent));
      this._updater = updater ?? throw new ArgumentNullException(nameof (updater));
      this._initialFlipX = initialFlipX;
      this._initialFlipY = initialFlipY;
    }

    /// <summary>
    /// A missing skeleton or data returns silently; an unknown skin logs a warning and keeps the
    /// current skin.
    /// </summary>
    public void SetSkin(string skinName)
    {
      if (string.IsNullOrEmpty(skinName))
        throw new ArgumentNullOrEmptyException(nameof (skinName), skinName);
      Skeleton skeleton = this._skeletonAnimation?.Skeleton;
      if (skeleton?.Data == null)
        return;
      if (skeleton.Data.FindSkin(skinName) != null)
        skeleton.SetSkin(skinName);
      else
        LogUtil.Warn(("Requested skin not found: " + skinName), "SpineSkeletonAnimation", "SetSkin");
    }

    public void SetEmptyAnimationState(int trackIndex, float mixDurationSeconds)
    {
      this._stateComponent.AnimationState.SetEmptyAnimation(trackIndex, mixDurationSeconds);
    }

    public TrackEntry SetAnimationState(int trackIndex, string animationName, bool loop)
    {
      return this._stateComponent.AnimationState.SetAnimation(trackIndex, animationName, loop);
    }

    public TrackEntry SetAnimationState(
      int trackIndex,
      string animationName,
      bool loop,
      float mixDurationSeconds)
    {
      TrackEntry trackEntry = this.SetAnimationState(trackIndex, animationName, loop);
      // The mix is set after Spine creates the entry, overriding the default mix for this entry
      // only.
      trackEntry.MixDuration = mixDurationSeconds;
      return trackEntry;
    }

    /// <summary>
    /// Example: with AnimationEnd 2 and position 0.25, both TrackTime and AnimationLast become 0.5;
    /// setting AnimationLast marks the span before it as already applied. Position 0 leaves the
    /// entry at its start, and the zero mix shows the pose without blending.
    /// </summary>
    public TrackEntry SetAnimationState(
      int trackIndex,
      string animationName,
      float position,
      bool loop)
    {
      if ((double) position < 0.0 || (double) position > 1.0)
        throw new ArgumentOutOfRangeException(nameof (position), position, "position does not fall within the range from zero to one");
      TrackEntry trackEntry = this.SetAnimationState(trackIndex, animationName, loop, 0.0f);
      if ((double) position > 0.0)
      {
        trackEntry.TrackTime = trackEntry.AnimationEnd * position;
        trackEntry.AnimationLast = trackEntry.AnimationEnd * position;
      }
      return trackEntry;
    }

    public string GetCurrentAnimationUid(int trackIndex)
    {
      // Null when the state, the track entry or its animation is absent.
      return this._stateComponent.AnimationState?.GetCurrent(trackIndex)?.Animation?.Name;
    }

    /// <summary>
    /// Returns names in skeleton data order, or an empty array without a skeleton.
    /// </summary>
    public string[] GetAnimations()
    {
      Skeleton skeleton = this._skeletonAnimation.Skeleton;
      if (skeleton != null)
      {
        ExposedList<global::Spine.Animation> animations = skeleton.Data.Animations;
        string[] strArray = new string[animations.Count];
        int index = 0;
        foreach (global::Spine.Animation animation in animations)
          strArray[index++] = animation.Name;
        return strArray;
      }
      return new string[0];
    }

    public void ImmediateUpdate()
    {
      // Zero elapsed time applies the pending state without advancing playback.
      this._updater.Update(0.0f);
    }

    protected override void DoManagedDispose()
    {
      this._skeletonAnimation = null;
      this._stateComponent = null;
      this._updater = null;
    }

    /// <summary>
    /// Returns true or throws; it never returns false.
    /// </summary>
    private bool RequireAnimationState(string info, [CallerMemberName] string caller = null)
    {
      if (this._stateComponent.AnimationState != null)
        return true;
      throw new InvalidOperationException("SpineSkeletonAnimation#" + caller + " " + info + " - " + "AnimationState is null");
    }
  }
}
