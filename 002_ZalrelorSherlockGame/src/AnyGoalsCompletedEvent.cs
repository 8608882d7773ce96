using System.Collections.Generic;
using Entitas;

/// <summary>
/// Told when the state context gets the GoalsCompleted flag.
/// </summary>
public interface IAnyGoalsCompletedListener {
    void OnAnyGoalsCompleted(StateEntity entity);
}

/// <summary>
/// The listeners that a state entity registers for GoalsCompleted events.
/// </summary>
[State]
public sealed class AnyGoalsCompletedListenerComponent : IComponent {
    public List<IAnyGoalsCompletedListener> value;
}

/// <summary>
/// Calls every registered IAnyGoalsCompletedListener for each entity that was flagged
/// GoalsCompleted since the last run.
/// </summary>
public sealed class AnyGoalsCompletedEventSystem : ReactiveSystem<StateEntity> {

    readonly IGroup<StateEntity> _listeners;
    readonly List<StateEntity> _entityBuffer = new List<StateEntity>();
    readonly List<IAnyGoalsCompletedListener> _listenerBuffer = new List<IAnyGoalsCompletedListener>();

    public AnyGoalsCompletedEventSystem(Contexts contexts) : base(contexts.state) {
        _listeners = contexts.state.GetGroup(StateMatcher.AnyGoalsCompletedListener);
    }

    protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context) {
        return context.CreateCollector(StateMatcher.GoalsCompleted.Added());
    }

    protected override bool Filter(StateEntity entity) {
        return entity.isGoalsCompleted;
    }

    protected override void Execute(List<StateEntity> entities) {
        foreach (var e in entities) {
            foreach (var listenerEntity in _listeners.GetEntities(_entityBuffer)) {
                // A copy, so that a listener may unregister while being told.
                _listenerBuffer.Clear();
                _listenerBuffer.AddRange(listenerEntity.anyGoalsCompletedListener.value);
                foreach (var listener in _listenerBuffer) {
                    listener.OnAnyGoalsCompleted(e);
                }
            }
        }
    }
}
