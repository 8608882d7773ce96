/*
 * Holds either a world-space SkeletonAnimation or a UI SkeletonGraphic and forwards each member to
 * whichever is set, checking SkeletonAnimation first. It also serves as the updater that
 * SpineSkeletonAnimation calls for immediate updates. ReplaceSkeletonAsset swaps the skeleton data
 * and rebuilds the component in place.
 */
using System;
using JetBrains.Annotations;
using Spine.Unity;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
  public struct SpineSkeletonAnimationWrapper : ISpineSkeletonAnimationWrapper, ISpineAnimationUpdater
  {
    /// <summary>
    /// Each public constructor sets one of these two fields and leaves the other null.
    /// </summary>
    private readonly SkeletonAnimation _skeletonAnimation;
    private readonly SkeletonGraphic _skeletonGraphic;

    private SpineSkeletonAnimationWrapper(
      SkeletonAnimation animation,
      SkeletonGraphic graphic)
    {
      this._skeletonAnimation = animation;
      this._skeletonGraphic = graphic;
    }

    public SpineSkeletonAnimationWrapper(SkeletonAnimation animation)
      : this(animation, null)
    {
    }

    public SpineSkeletonAnimationWrapper(SkeletonGraphic graphic)
      : this(null, graphic)
    {
    }

    public bool initialFlipX => this._skeletonAnimation != null ? this._skeletonAnimation.initialFlipX : this._skeletonGraphic.initialFlipX;

    public bool initialFlipY => this._skeletonAnimation != null ? this._skeletonAnimation.initialFlipY : this._skeletonGraphic.initialFlipY;

    public bool isValid => this._skeletonAnimation != null ? this._skeletonAnimation.valid : this._skeletonGraphic.IsValid;

    /// <summary>
    /// Both Spine components implement these interfaces, so either is returned as the same
    /// interface.
    /// </summary>
    public ISkeletonAnimation skeletonAnimation => this._skeletonAnimation != null ? this._skeletonAnimation : this._skeletonGraphic;

    public IAnimationStateComponent animationStateComponent => this._skeletonAnimation != null ? this._skeletonAnimation : this._skeletonGraphic;

    public ISkeletonComponent skeletonComponent => this._skeletonAnimation != null ? this._skeletonAnimation : this._skeletonGraphic;

    public void Initialize(bool overwrite)
    {
      if (this._skeletonAnimation != null)
        this._skeletonAnimation.Initialize(overwrite);
      else
        this._skeletonGraphic.Initialize(overwrite);
    }

    public void Update(float deltaTime)
    {
      if (this._skeletonAnimation != null)
        this._skeletonAnimation.Update(deltaTime);
      else
        this._skeletonGraphic.Update(deltaTime);
    }

    /// <summary>
    /// Clearing the atlas and data caches before GetSkeletonData makes the data load again rather
    /// than be reused; Initialize(true) then rebuilds the skeleton, and the zero-length Update
    /// applies a pose.
    /// </summary>
    public void ReplaceSkeletonAsset(ISkeletonDataAsset skeletonAsset)
    {
      if (skeletonAsset == null)
        throw new ArgumentNullException(nameof (skeletonAsset));
      if (this._skeletonAnimation != null)
      {
        SkeletonAnimation skeletonAnimation = this._skeletonAnimation;
        skeletonAnimation.skeletonDataAsset = skeletonAsset.GetData();
        this.ClearAtlasAssets(skeletonAnimation.SkeletonDataAsset.atlasAssets);
        skeletonAnimation.SkeletonDataAsset.Clear();
        skeletonAnimation.SkeletonDataAsset.GetSkeletonData(true);
        skeletonAnimation.Initialize(true);
        skeletonAnimation.Update(0.0f);
      }
      else
      {
        SkeletonGraphic skeletonGraphic = this._skeletonGraphic;
        skeletonGraphic.skeletonDataAsset = skeletonAsset.GetData();
        this.ClearAtlasAssets(skeletonGraphic.SkeletonDataAsset.atlasAssets);
        skeletonGraphic.SkeletonDataAsset.Clear();
        skeletonGraphic.SkeletonDataAsset.GetSkeletonData(true);
        skeletonGraphic.Initialize(true);
        skeletonGraphic.Update(0.0f);
      }
    }

    /// <summary>
    /// Null slots are skipped, but the array itself must be non-null.
    /// </summary>
    private void ClearAtlasAssets(AtlasAssetBase[] atlasAssets)
    {
      int length = atlasAssets.Length;
      for (int index = 0; index < length; ++index)
      {
        AtlasAssetBase atlasAssetBase = atlasAssets[index];
        if (atlasAssetBase != null)
          atlasAssetBase.Clear();
      }
    }
  }
}
