/*
 * Serializable inspector field holding a UnityAnimator and exposing it as IUnityAnimator.
 */
using System;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.Animation
{
    [Serializable]
    public class UnityAnimatorField : SerializableField<UnityAnimator, IUnityAnimator>
    {
    }
}
