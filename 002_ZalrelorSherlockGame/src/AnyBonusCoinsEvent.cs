using System.Collections.Generic;
using Entitas;

/// <summary>
/// Told of every state entity that gets or replaces BonusCoins.
/// </summary>
public interface IAnyBonusCoinsListener {
    void OnAnyBonusCoins(StateEntity entity, int coins, Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position position);
}

/// <summary>
/// The listeners that a state entity registers for BonusCoins events.
/// </summary>
[State]
public sealed class AnyBonusCoinsListenerComponent : IComponent {
    public List<IAnyBonusCoinsListener> value;
}

/// <summary>
/// Calls every registered IAnyBonusCoinsListener for each entity whose BonusCoins was added or
/// replaced since the last run.
/// </summary>
public sealed class AnyBonusCoinsEventSystem : ReactiveSystem<StateEntity> {

    readonly IGroup<StateEntity> _listeners;
    readonly List<StateEntity> _entityBuffer = new List<StateEntity>();
    readonly List<IAnyBonusCoinsListener> _listenerBuffer = new List<IAnyBonusCoinsListener>();

    public AnyBonusCoinsEventSystem(Contexts contexts) : base(contexts.state) {
        _listeners = contexts.state.GetGroup(StateMatcher.AnyBonusCoinsListener);
    }

    protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context) {
        return context.CreateCollector(StateMatcher.BonusCoins.Added());
    }

    protected override bool Filter(StateEntity entity) {
        return entity.hasBonusCoins;
    }

    protected override void Execute(List<StateEntity> entities) {
        foreach (var e in entities) {
            var component = e.bonusCoins;
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                // A copy, so that a listener may unregister while being told.
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyBonusCoinsListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyBonusCoins(e, component.coins, component.position);
                }
            }
        }
    }
}
