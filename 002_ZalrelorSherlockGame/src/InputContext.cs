/*
 * Builds the Input context with 9 component indices, creation indices starting at 0, its component
 * lookup tables and a SafeAERC per entity.
 */
using System.Diagnostics.CodeAnalysis;
using Entitas;

[ExcludeFromCodeCoverage]
public sealed partial class InputContext : Context<InputEntity> {

    public InputContext()
        : base(
            9,
            0,
            new ContextInfo("Input", InputComponentsLookup.componentNames, InputComponentsLookup.componentTypes),
            entity => new SafeAERC(entity),
            () => new InputEntity()
        ) {
    }
}
