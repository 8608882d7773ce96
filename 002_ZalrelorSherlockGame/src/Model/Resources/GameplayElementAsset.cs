/*
 * Names the prefab for a gameplay board element from its element type, an optional combo type and
 * its size. GetFileName validates all three and builds the name before the base constructor runs.
 * The combo type counts only when the element type is Combo.
 */
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
	public class GameplayElementAsset : Asset, IGameplayElementAsset
	{
		private const string COMBO_ELEMENT_SUFFIX = "Combo";

		private static string GetFileName(ElementType baseType, ComboType comboType, Vector2Int size)
		{
			if (!Enum.IsDefined(typeof(ElementType), baseType) || baseType == ElementType.None)
				throw new InvalidEnumArgumentException(nameof(baseType), (int)baseType, typeof(ElementType));

			// Both dimensions must be at least 1; for example (0,2) throws.
			if (size.x < 1 || size.y < 1)
			{
				throw new ArgumentOutOfRangeException(nameof(size), size, "Size dimensions should be positive");
			}

			string name;

			if (baseType == ElementType.Combo)
			{
				if (!Enum.IsDefined(typeof(ComboType), comboType) || comboType == ComboType.None)
					throw new InvalidEnumArgumentException(nameof(comboType), (int) comboType, typeof(ComboType));

				// For example, a combo type named "Bomb" gives "BombCombo".
				name = comboType + COMBO_ELEMENT_SUFFIX;
			}
			else
			{
				name = baseType.ToString();
			}

			// Only sizes other than (1,1) add a suffix, so an element of size (2,3) gets "2x3"
			// appended to its name.
			if (size != Vector2Int.one)
			{
				name += size.x + "x" + size.y;
			}

			return name;
		}

		public GameplayElementAsset(ElementType baseType, ComboType comboType, Vector2Int size) :
			base(AssetType.GameplayElement, GetFileName(baseType, comboType, size),
				AssetExtension.PREFAB)
		{
		}
	}
}
