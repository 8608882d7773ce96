using Entitas;

public sealed partial class StateContext {

    public StateEntity collectedCoinsEntity {
        get { return GetGroup(StateMatcher.CollectedCoins).GetSingleEntity(); }
    }

    /// <summary>
    /// Check hasCollectedCoins first; with no entity this getter dereferences null.
    /// </summary>
    public Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin.CollectedCoinsComponent collectedCoins { get { return collectedCoinsEntity.collectedCoins; } }
    public bool hasCollectedCoins { get { return collectedCoinsEntity != null; } }

    /// <summary>
    /// Fails if coins are already set; use ReplaceCollectedCoins to overwrite them.
    /// </summary>
    public StateEntity SetCollectedCoins(int newLevel, int newBonus) {
        if (hasCollectedCoins) {
            throw new EntitasException("Could not set CollectedCoins!\n" + this + " already has an entity with Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Coin.CollectedCoinsComponent!",
                "You should check if the context already has a collectedCoinsEntity before setting it or use context.ReplaceCollectedCoins().");
        }
        var entity = CreateEntity();
        entity.AddCollectedCoins(newLevel, newBonus);
        return entity;
    }

    public void ReplaceCollectedCoins(int newLevel, int newBonus) {
        var entity = collectedCoinsEntity;
        if (entity == null) {
            entity = SetCollectedCoins(newLevel, newBonus);
        } else {
            entity.ReplaceCollectedCoins(newLevel, newBonus);
        }
    }

    /// <summary>
    /// Destroys the entity holding the coins and requires one to exist.
    /// </summary>
    public void RemoveCollectedCoins() {
        collectedCoinsEntity.Destroy();
    }
}
