using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Data
{
    /// <summary>
    /// One element of a stored level: its type, its cell and the data components it starts with.
    /// </summary>
    [Serializable]
    public class ElementData
    {
        public ElementType type;

        public Position position;

        [CanBeNull]
        public ElementDataComponent[] components;
    }
}
