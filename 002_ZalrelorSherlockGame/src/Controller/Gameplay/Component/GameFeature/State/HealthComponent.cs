/*
 * Serializable Game-context component that extends ElementDataComponent with an int value. The
 * value starts at 1 unless it is set otherwise.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.State
{
    [Serializable]
    [Game]
    public class HealthComponent : ElementDataComponent
    {
        public int value = 1;

        public override string ToString() =>
            $"Health{{" + this.value + "}";
    }
}
