/*
 * Serializable inspector field holding a ManualUpdateAnimation component and exposing it as
 * IManualUpdateAnimation.
 */
using System;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    [Serializable]
    public class ManualUpdateAnimationField : SerializableField<ManualUpdateAnimation, IManualUpdateAnimation>
    {
    }
}
