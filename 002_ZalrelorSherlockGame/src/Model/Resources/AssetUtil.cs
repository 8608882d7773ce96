/*
 * Tells whether an emotion uid carries the "spec:" prefix that Asset.Emotion uses to mark
 * chapter-specific emotions.
 */
using System;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
	public static class AssetUtil
	{
		private const string SPEC_PREFIX = "spec:";

		public static bool IsSpecEmotionName([NotNull, NotEmpty] string emotionName)
		{
			// Null and empty names throw instead of returning false.
			if (string.IsNullOrEmpty(emotionName))
			{
				throw new ArgumentNullOrEmptyException(nameof(emotionName), emotionName);
			}

			return emotionName.StartsWith(SPEC_PREFIX);
		}
	}
}
