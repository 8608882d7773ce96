using System.Diagnostics.CodeAnalysis;
using Entitas;

[ExcludeFromCodeCoverage]
public sealed partial class AnimationContext : Context<AnimationEntity> {

    /// <summary>
    /// 6 component slots must match the Animation lookup tables; entity creation indices start at 0.
    /// </summary>
    public AnimationContext()
        : base(
            6,
            0,
            new ContextInfo("Animation", AnimationComponentsLookup.componentNames, AnimationComponentsLookup.componentTypes),
            entity => new SafeAERC(entity),
            () => new AnimationEntity()
        ) {
    }
}
