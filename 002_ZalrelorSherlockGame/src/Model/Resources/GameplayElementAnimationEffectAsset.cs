/*
 * Names the prefab for an element's animation effect as the element type's name plus "Effect".
 * GetFileName runs as the base constructor argument, so None or an undefined element type throws
 * before the asset is built.
 */
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Model.Gameplay;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
    public class GameplayElementAnimationEffectAsset : Asset, IGameplayElementAnimationEffectAsset
    {
        private const string EFFECT_ELEMENT_SUFFIX = "Effect";

        private static string GetFileName(ElementType elementType)
        {
            if (!Enum.IsDefined(typeof(ElementType), elementType) || elementType == ElementType.None)
                throw new InvalidEnumArgumentException(nameof(elementType), (int)elementType, typeof(ElementType));

            return elementType + EFFECT_ELEMENT_SUFFIX;
        }

        public GameplayElementAnimationEffectAsset(ElementType elementType)
            : base(AssetType.GameplayElementAnimationEffect, GetFileName(elementType), AssetExtension.PREFAB)
        {
        }
    }
}
