/*
 * Serializable concrete SerializableField binding the AnimatedView component to the IAnimatedView
 * interface.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Iso;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Animation
{
	[Serializable]
	public class AnimatedViewField : Zalrelor.Sherlock.Game.Component.SerializableField<AnimatedView, IAnimatedView> { }
}
