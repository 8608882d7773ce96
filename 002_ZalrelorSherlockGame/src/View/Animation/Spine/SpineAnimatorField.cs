using System;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    /// <summary>
    /// Поле для скелетной анимации.
    /// </summary>
    [Serializable]
    public class SpineAnimatorField : SerializableField<SpineAnimator, ISpineAnimator> { }
}
