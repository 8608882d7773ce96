/*
 * Serializable element data component that holds an array of positions. Unlike its neighbours it
 * has no context attribute, and it is marked DontGenerate(false).
 */
using System;
using Entitas.CodeGeneration.Attributes;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Element.Conveyor
{
    [Serializable]
    [DontGenerate(false)]
    public class PositionsComponent : ElementDataComponent
    {
        public Position[] value;

        public override string ToString()
        {
            return $"Positions{{{value.GetStringRepresentation()}}}";
        }
    }
}
