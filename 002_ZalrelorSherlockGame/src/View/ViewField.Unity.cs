/*
 * Serializable field type that pairs View with IView.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View
{
    [Serializable]
	public class ViewField : SerializableField<View, IView>
	{
	}
}
