/*
 * Serializable field type holding a UICountDownTimer exposed as IUICountDownTimer.
 */
using System;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.UI.Timer
{
    [Serializable]
    public class UICountDownTimerField : SerializableField<UICountDownTimer, IUICountDownTimer>
    {
    }
}
