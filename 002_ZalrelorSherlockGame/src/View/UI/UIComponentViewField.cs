/*
 * Serializable field type that pairs UIComponentView with IUIComponentView.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI
{
    [Serializable]
	public class UIComponentViewField : SerializableField<UIComponentView, IUIComponentView>
	{
	}
}
