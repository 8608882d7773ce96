/*
 * Adapts a spine-unity SkeletonDataAsset to ISkeletonDataAsset, exposing its name, the raw asset
 * and lookups over the animation names in its loaded skeleton data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using Spine;
using Spine.Unity;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
  [ExcludeFromCodeCoverage]
  public class SpineSkeletonDataAsset : ISkeletonDataAsset
  {
    [NotNull]
    private readonly SkeletonDataAsset _asset;

    public string name => this._asset.name;

    public SpineSkeletonDataAsset([NotNull] SkeletonDataAsset asset)
    {
      if (asset == null)
        throw new ArgumentNullException(nameof (asset));
      this._asset = asset;
    }

    public SkeletonDataAsset GetData()
    {
      return this._asset;
    }

    /// <summary>
    /// Exact, case-sensitive linear match; false when the data has no animation list.
    /// </summary>
    public bool HasAnimationWithUid(string animationName)
    {
      ExposedList<global::Spine.Animation> animations = this._asset.GetSkeletonData(true).Animations;
      if (animations == null)
        return false;
      foreach (global::Spine.Animation animation in animations)
      {
        if (animation.Name == animationName)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Appends to the caller's list without clearing it; adds nothing when data or animations are
    /// null.
    /// </summary>
    public void FillWithAnimationUids(List<string> uids)
    {
      ExposedList<global::Spine.Animation> animations = this._asset.GetSkeletonData(true)?.Animations;
      if (animations == null)
        return;
      foreach (global::Spine.Animation animation in animations)
        uids.Add(animation.Name);
    }
  }
}
