/*
 * Serializable Game-context component that adds no fields to ElementDataComponent. ToString
 * returns only its name.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Generation
{
    [Serializable]
    [Game]
    public class RandomElementComponent : ElementDataComponent
    {
        public override string ToString() => $"RandomElement";
    }
}
