/*
 * Serializable Game-context component that extends ElementDataComponent with byte width and
 * height, so each value ranges from 0 to 255. ToString prints both.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature
{
    [Serializable]
    [Game]
    public class SizeComponent : ElementDataComponent
    {
        public byte width;
        public byte height;

        public override string ToString() =>
            $"Size{{width={this.width}, height={this.height}}}";
    }
}
