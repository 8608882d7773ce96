/// <summary>
/// The event systems of the State context: they tell the registered listeners of the components
/// marked [Event].
/// </summary>
public sealed class StateEventSystems : Feature {

    public StateEventSystems(Contexts contexts) {
        Add(new AnyBonusCoinsEventSystem(contexts));
        Add(new AnyGoalsCompletedEventSystem(contexts));
    }
}
