/*
 * Serializable array of StateElement components, exposed as IStateElement values.
 */
using System;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.UI.State
{
    [Serializable]
    public class StateElementArrayField : SerializableArrayField<StateElement, IStateElement>
    {
    }
}
