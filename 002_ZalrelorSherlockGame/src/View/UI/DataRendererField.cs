/*
 * Serializable field type that pairs DataRenderer over IModel with its IDataRenderer interface. It
 * declares no members of its own.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI
{
	[Serializable]
	public class DataRendererField : SerializableField<DataRenderer<Sherlock.Game.Model.IModel>, IDataRenderer<Sherlock.Game.Model.IModel>>
	{
	}
}
