/*
 * Defines the prizes for completing an investigation as a static jagged array of PrizeData. Coin
 * entries set only type and count, while booster entries also set itemId to choose the booster. An
 * itemId can repeat across lists: id 1 appears in three of them.
 */
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Model.Prize;
using JetBrains.Annotations; 

namespace Zalrelor.Sherlock.Game.Service.SQLite.Data.Generated
{
	[ExcludeFromCodeCoverage]
	public static class SQLitePrizesGeneratedData
	{
		/// <summary>
		/// Three levels deep. The outer array has one entry, and that entry holds five prize lists
		/// of two or three items each. Coin amounts across the five lists run 500, 500, 1000, 1500,
		/// 1700. Indexing past these bounds throws IndexOutOfRangeException.
		/// </summary>
		public static readonly PrizeData[][][] investigationCompleted = new []{
			new []
			{
				new []
				{
					new PrizeData
					{
						type = PrizeType.Coins,
						count = 500
					},
					new PrizeData
					{
						type = PrizeType.Booster,
						itemId = 1,
						count = 2
					}
				},
				new []
				{
					new PrizeData
					{
						type = PrizeType.Coins,
						count = 500
					},
					new PrizeData
					{
						type = PrizeType.Booster,
						itemId = 1,
						count = 3
					},
					new PrizeData
					{
						type = PrizeType.Booster,
						itemId = 3,
						count = 3
					}
				},
				new []
				{
					new PrizeData
					{
						type = PrizeType.Coins,
						count = 1000
					},
					new PrizeData
					{
						type = PrizeType.Booster,
						itemId = 1,
						count = 3
					},
					new PrizeData
					{
						type = PrizeType.Booster,
						itemId = 4,
						count = 4
					}
				},
				new []
				{
					new PrizeData
					{
						type = PrizeType.Coins,
						count = 1500
					},
					new PrizeData
					{
						type = PrizeType.Booster,
						itemId = 2,
						count = 3
					},
					new PrizeData
					{
						type = PrizeType.Booster,
						itemId = 5,
						count = 1
					}
				},
				new []
				{
					new PrizeData
					{
						type = PrizeType.Coins,
						count = 1700
					},
					new PrizeData
					{
						type = PrizeType.Booster,
						itemId = 4,
						count = 5
					},
					new PrizeData
					{
						type = PrizeType.Booster,
						itemId = 3,
						count = 5
					}
				}
			}
		};
	}
}
