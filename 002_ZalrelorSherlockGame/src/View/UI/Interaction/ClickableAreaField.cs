/*
 * Serializable field holding a ClickableArea, exposed as IClickableArea.
 */
using System;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.UI.Interaction
{
    [Serializable]
    public class ClickableAreaField : SerializableField<ClickableArea, IClickableArea>
    {
    }
}
