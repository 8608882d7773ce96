/*
 * Declares a serializable field type that pairs CameraBehaviour with ICameraDisplay through the
 * generic SerializableField base.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Component;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Camera
{
	[Serializable]
	[ExcludeFromCodeCoverage]
	public class CameraBehaviourField : SerializableField<CameraBehaviour, ICameraDisplay>
	{
	}
}
