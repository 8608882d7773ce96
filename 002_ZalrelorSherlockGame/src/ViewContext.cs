/*
 * Builds the View context with 24 component indices, creation indices starting at 0, its component
 * lookup tables and a SafeAERC per entity.
 */
using System.Diagnostics.CodeAnalysis;
using Entitas;

[ExcludeFromCodeCoverage]
public sealed partial class ViewContext : Context<ViewEntity> {

    public ViewContext()
        : base(
            24,
            0,
            new ContextInfo("View", ViewComponentsLookup.componentNames, ViewComponentsLookup.componentTypes),
            entity => new SafeAERC(entity),
            () => new ViewEntity()
        ) {
    }
}
