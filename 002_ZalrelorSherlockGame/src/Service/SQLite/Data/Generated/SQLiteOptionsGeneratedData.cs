/*
 * Supplies one fixed OptionsData instance, built in a static initializer, with gameplay limits,
 * reward multipliers, store and support links, community entries and notification timings. The
 * SQLite tasks read values of this shape through IOptionsController: startCash and livesMax seed a
 * new profile, and lifeTimeRestoreSeconds sets the pace of life restoration.
 */
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Community;
using Zalrelor.Sherlock.Game.Model.Options;
using JetBrains.Annotations; 

namespace Zalrelor.Sherlock.Game.Service.SQLite.Data.Generated
{
	[ExcludeFromCodeCoverage]
	public static class SQLiteOptionsGeneratedData
	{
		/// <summary>
		/// Being static readonly only stops the reference from being reassigned; the object and its
		/// arrays stay mutable and are shared by every reader. With these values one life returns
		/// every 1800 seconds, which is 30 minutes.
		/// </summary>
		public static readonly OptionsData data = new OptionsData
		{
			startCash = 1000,
			livesMax = 5,
			lifeTimeRestoreSeconds = 1800,
			nextChapterStars = 1,
			passiveBoosterMovesCount = 5,
			passiveBoosterBombsCount = 2,
			accumulativeBonusMovesCount = 3,
			maxLevel = 85,
			seasonsCount = 1,
			lastSeasonChapterNum = new[]
			{
				4
			},
			coinsPerLevel = 50,
			coinsLevelDifficultyMultiplier = 2,
			starsLevelDifficultyMultiplier = 2,
			supportUrl = "https://vk.com/examplegame",
			applicationIosUrl = "itms-apps://itunes.apple.com/app/id0000000000",
			applicationAndroidUrl = "market://details?id=com.example.game",
			communities = new[]
			{
				new CommunityData
				{
					communityId = 1,
					localizedTitle = "Facebook",
					localizedDesc = Lang.communityFacebook.ToString(),
					url = "https://www.facebook.com/ExampleGame"
				},

				new CommunityData
				{
					communityId = 2,
					localizedTitle = "Twitter",
					localizedDesc = Lang.communityTwitter.ToString(),
					url = "https://twitter.com/ExampleGame"
				}
			},
			assetsBaseUrl = "https://cdn.example/Sherlock/Assets/",
			delaySecondsForUpdateFirstReturningNotifies = 600,
			delaySecondsForUpdateCommonReturningNotifies = 3600,
			firstReturningNotifyTimeHours = new[]
			{
				2, 24, 48
			},
			commonReturningNotifyTimeDays = new[]
			{
				1, 4, 9, 16, 25, 36, 49
			}
		};
	}
}
