/*
 * Names a combo icon after its combo type plus "Icon" in PNG. None and undefined types are
 * rejected once the base constructor has run.
 */
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
	public class ComboIconAsset : Asset, IComboIconAsset
	{
		private ComboType _type;

		public ComboIconAsset(ComboType type) :
			base(AssetType.ComboIcon, type + "Icon", AssetExtension.GetIconExtension())
		{
			if (!Enum.IsDefined(typeof(ComboType), type) || type == ComboType.None)
				throw new InvalidEnumArgumentException(nameof(type), (int)type, typeof(ComboType));

			_type = type;
		}

		public ComboType comboType
		{
			get { return _type; }
		}
	}
}
