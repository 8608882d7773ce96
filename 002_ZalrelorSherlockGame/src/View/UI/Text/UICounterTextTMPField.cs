/*
 * Serializable holder of a UICounterTextTMP component exposed through IUICounterText.
 */
using System;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.UI.Text
{
    [Serializable]
    public class UICounterTextTMPField : SerializableField<UICounterTextTMP, IUICounterText>
    {
    }
}
