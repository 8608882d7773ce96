/*
 * Describes a booster image asset with a fixed PNG extension. It stores the booster type alongside
 * the name and asset type given by the caller.
 */
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
	public class BoosterAsset : Asset, IBoosterAsset
	{
		private BoosterType _boosterType;

		public BoosterAsset(BoosterType boosterType, AssetType type, [NotNull] string name) :
			base(type, name, AssetExtension.PNG)
		{
			// This check runs after the base constructor, so the name is validated first and an
			// invalid booster type still throws here.
			if (!Enum.IsDefined(typeof(BoosterType), boosterType) || boosterType == BoosterType.None)
				throw new InvalidEnumArgumentException(nameof(boosterType), (int)boosterType, typeof(BoosterType));

			_boosterType = boosterType;
		}

		public BoosterType boosterType
		{
			get { return _boosterType; }
		}
	}
}
