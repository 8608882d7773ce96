/*
 * Builds the Game context with 120 component indices, creation indices starting at 0, its
 * component lookup tables and a SafeAERC per entity.
 */
using System.Diagnostics.CodeAnalysis;
using Entitas;

[ExcludeFromCodeCoverage]
public sealed partial class GameContext : Context<GameEntity> {

    public GameContext()
        : base(
            120,
            0,
            new ContextInfo("Game", GameComponentsLookup.componentNames, GameComponentsLookup.componentTypes),
            entity => new SafeAERC(entity),
            () => new GameEntity()
        ) {
    }
}
