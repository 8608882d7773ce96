/*
 * Holds the five entity contexts the game uses and sets up their entity indices. The constructor
 * creates every context first, because the indices need their contexts to exist. It then uses
 * reflection to find public methods marked PostConstructor and invokes them, which is how
 * InitializeEntityIndices runs. sharedInstance lazily creates one Contexts for global access and
 * can be replaced, and Reset clears each context in turn.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System;
using System.Linq;
using System.Reflection;

[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class Contexts : IContexts {

    /// <summary>
    /// These are the names under which the entity indices below are registered. The same strings
    /// are needed to fetch an index back from its context.
    /// </summary>
    public const string Id = "Id";
    public const string Position = "Position";
    public const string RadialExplosionAnimationParam = "RadialExplosionAnimationParam";
    public const string Statuette = "Statuette";

    static Contexts _sharedInstance;
    public static Contexts sharedInstance {
        get {
            // The instance is created on first read. Assigning null through the setter makes the
            // next read build a fresh set of contexts.
            if (_sharedInstance == null) {
                _sharedInstance = new Contexts();
            }

            return _sharedInstance;
        }
        set { _sharedInstance = value; }
    }

    public AnimationContext animation { get; set; }
    public GameContext game { get; set; }
    public InputContext input { get; set; }
    public StateContext state { get; set; }
    public ViewContext view { get; set; }

    /// <summary>
    /// Builds a new array on each read, always in the order animation, game, input, state, view.
    /// </summary>
    public IContext[] allContexts { get { return new IContext[] { animation, game, input, state, view }; } }

    public Contexts() {
        animation = new AnimationContext();
        game = new GameContext();
        input = new InputContext();
        state = new StateContext();
        view = new ViewContext();

        // GetMethods returns only public methods, so a PostConstructor method must be public. It
        // must also take no parameters, because Invoke passes null arguments.
        var postConstructors = GetType().GetMethods()
                                .Where(method => Attribute.IsDefined(method, typeof(PostConstructorAttribute)));

        foreach (var postConstructor in postConstructors) {
            postConstructor.Invoke(this, null);
        }
    }

    /// <summary>
    /// Goes through allContexts, so a context replaced through its property setter is the one that
    /// gets reset.
    /// </summary>
    public void Reset() {
        var contexts = allContexts;
        for (int i = 0; i < contexts.Length; i++) {
            contexts[i].Reset();
        }
    }

    [Entitas.CodeGeneration.Attributes.PostConstructor]
    public void InitializeEntityIndices() {
        // Each primary index maps an Id value to a single entity, and two entities in one context
        // with the same Id value make the index throw. Every index reads its key from the
        // IdComponent passed in as c.
        game.AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, int>(Id, game.GetGroup(GameMatcher.Id), (e, c) => ((Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent)c).value));
        view.AddEntityIndex(new Entitas.PrimaryEntityIndex<ViewEntity, int>(Id, view.GetGroup(ViewMatcher.Id), (e, c) => ((Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent)c).value));
        state.AddEntityIndex(new Entitas.PrimaryEntityIndex<StateEntity, int>(Id, state.GetGroup(StateMatcher.Id), (e, c) => ((Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent)c).value));
        animation.AddEntityIndex(new Entitas.PrimaryEntityIndex<AnimationEntity, int>(Id, animation.GetGroup(AnimationMatcher.Id), (e, c) => ((Zalrelor.Sherlock.Game.Controller.Gameplay.Component.IdComponent)c).value));
        // A plain EntityIndex allows many entities per key. Several game entities may share one
        // Position value, and a lookup returns all of them.
        game.AddEntityIndex(new Entitas.EntityIndex<GameEntity, Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position>(Position, game.GetGroup(GameMatcher.Position), (e, c) => ((Zalrelor.Sherlock.Game.Controller.Gameplay.Component.PositionComponent)c).value));
        // Because this index is primary on sourceId, at most one animation entity may carry this
        // parameter for a given source id at any time.
        animation.AddEntityIndex(new Entitas.PrimaryEntityIndex<AnimationEntity, int>(RadialExplosionAnimationParam, animation.GetGroup(AnimationMatcher.RadialExplosionAnimationParam), (e, c) => ((Zalrelor.Sherlock.Game.Controller.Gameplay.Component.AnimationFeature.Animation.RadialExplosionAnimationParamComponent)c).sourceId));
        // This non-unique index is keyed by headEntityId, so all statuette entities pointing at
        // the same head entity can be fetched together.
        game.AddEntityIndex(new Entitas.EntityIndex<GameEntity, int>(Statuette, game.GetGroup(GameMatcher.Statuette), (e, c) => ((Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Statuette.StatuetteComponent)c).headEntityId));
    }
}
