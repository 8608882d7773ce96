using System.Diagnostics.CodeAnalysis;
using Entitas;

[ExcludeFromCodeCoverage]
public sealed partial class StateContext : Context<StateEntity> {

    /// <summary>
    /// 96 component slots must match the State lookup tables; entity creation indices start at 0.
    /// </summary>
    public StateContext()
        : base(
            96,
            0,
            new ContextInfo("State", StateComponentsLookup.componentNames, StateComponentsLookup.componentTypes),
            entity => new SafeAERC(entity),
            () => new StateEntity()
        ) {
    }
}
