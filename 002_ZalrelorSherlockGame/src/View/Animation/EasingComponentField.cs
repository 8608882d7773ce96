/*
 * Serializable concrete SerializableField binding the EasingComponent component to the
 * IEasingComponent interface.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Iso;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Animation
{
	[Serializable]
	public class EasingComponentField : Zalrelor.Sherlock.Game.Component.SerializableField<EasingComponent, IEasingComponent> { }
}
