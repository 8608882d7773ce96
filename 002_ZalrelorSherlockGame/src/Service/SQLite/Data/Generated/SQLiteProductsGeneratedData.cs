// This file was generated automatically
#pragma warning disable
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Bank;
using Zalrelor.Sherlock.Game.Model.KitOfMovesExtended;
using Zalrelor.Sherlock.Game.Model.Product;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Data.Generated
{
    /// <summary>
    /// Coverage tools skip this class because of the attribute. It holds only data built in its
    /// static constructor and has no branches to exercise.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static class SQLiteProductsGeneratedData
    {
        /// <summary>
        /// The shared product catalogue. As a static readonly field it can be assigned only inside
        /// the static constructor, which the runtime runs once before the class is first used.
        /// Every reader therefore gets what that constructor built, and the field cannot be
        /// reassigned later.
        /// </summary>
        public readonly static SQLiteProductsData data;
        
        /// <summary>
        /// Booster products each sell a count of 3 for coins and carry a BoosterData with a type
        /// and an availabilityLevel. Rainbow costs 1200 coins at level 3, Bombs 900 at level 2,
        /// Explosive 6000 at level 6, Hammer 1500 at level 2 and Moves 1200 at level 2. Changing a
        /// booster means editing both its price and its BoosterData inside the same entry.
        /// </summary>
        static SQLiteProductsGeneratedData()
        {
			// The three add_moves kits all have a count of 5 and coin prices of 900, 1200 and
			// 1500. pack_2 adds Hammer in listBoosterTypes. pack_3 adds Hammer there plus a Bomb
			// ComboType in listBonusTypes. pack_1 sets neither list. Each localizedDesc is a
			// literal Russian sentence that restates the kit's +5 moves and its extra items, so
			// changing a kit's contents means editing that sentence too.
			SQLiteProductsData __data = new SQLiteProductsData();
			var __productData = __data;
			// The array holds seventeen entries in a fixed order: six coin packs, lives restore,
			// unlimited lives, five boosters, three move kits and a speed-up action. Each element
			// is typed as ProductData, so the generic ProductData<T> forms must be assignable to
			// it. T sets the type of the data payload: CoinPackData, uint, BoosterData or
			// KitOfMovesExtendedData. The two plain ProductData entries carry no data. Every uid
			// in the array is different.
			__productData.products = new Zalrelor.Sherlock.Game.Model.Purchase.ProductData[] {
			    new Zalrelor.Sherlock.Game.Model.Purchase.ProductData<Zalrelor.Sherlock.Game.Model.Bank.CoinPackData>
			    {
			        // The coin packs differ only in uid, amountCoins and an optional badge. pack_1
			        // gives 1000 coins, pack_2 5500, pack_3 12000 with the Bestseller badge,
			        // pack_4 25000 with BestDeal, pack_5 53000 and pack_6 150000. Their PriceData
			        // names the rub currency and sets no value, as does the unlimited-lives entry.
			        // Every coin-priced entry sets an explicit value.
			        purchaseItem = new Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemData
			        {
			            uid = "sherlock.coins.pack_1",
			            type = Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemType.CoinPack,
			            price = new Zalrelor.Sherlock.Game.Model.Purchase.PriceData
			            {
			                currency = Zalrelor.Sherlock.Game.Model.Purchase.CurrencyData.rub
			            }
			        },
			        data = new Zalrelor.Sherlock.Game.Model.Bank.CoinPackData
			        {
			            amountCoins = 1000,
			        },
			    },
			    new Zalrelor.Sherlock.Game.Model.Purchase.ProductData<Zalrelor.Sherlock.Game.Model.Bank.CoinPackData>
			    {
			        purchaseItem = new Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemData
			        {
			            uid = "sherlock.coins.pack_2",
			            type = Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemType.CoinPack,
			            price = new Zalrelor.Sherlock.Game.Model.Purchase.PriceData
			            {
			                currency = Zalrelor.Sherlock.Game.Model.Purchase.CurrencyData.rub
			            }
			        },
			        data = new Zalrelor.Sherlock.Game.Model.Bank.CoinPackData
			        {
			            amountCoins = 5500,
			        },
			    },
			    new Zalrelor.Sherlock.Game.Model.Purchase.ProductData<Zalrelor.Sherlock.Game.Model.Bank.CoinPackData>
			    {
			        purchaseItem = new Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemData
			        {
			            uid = "sherlock.coins.pack_3",
			            type = Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemType.CoinPack,
			            price = new Zalrelor.Sherlock.Game.Model.Purchase.PriceData
			            {
			                currency = Zalrelor.Sherlock.Game.Model.Purchase.CurrencyData.rub
			            }
			        },
			        data = new Zalrelor.Sherlock.Game.Model.Bank.CoinPackData
			        {
			            amountCoins = 12000,
			        badge = Zalrelor.Sherlock.Game.Model.Product.ProductBadge.Bestseller},
			    },
			    new Zalrelor.Sherlock.Game.Model.Purchase.ProductData<Zalrelor.Sherlock.Game.Model.Bank.CoinPackData>
			    {
			        purchaseItem = new Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemData
			        {
			            uid = "sherlock.coins.pack_4",
			            type = Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemType.CoinPack,
			            price = new Zalrelor.Sherlock.Game.Model.Purchase.PriceData
			            {
			                currency = Zalrelor.Sherlock.Game.Model.Purchase.CurrencyData.rub
			            }
			        },
			        data = new Zalrelor.Sherlock.Game.Model.Bank.CoinPackData
			        {
			            amountCoins = 25000,
			        badge = Zalrelor.Sherlock.Game.Model.Product.ProductBadge.BestDeal},
			    },
			    new Zalrelor.Sherlock.Game.Model.Purchase.ProductData<Zalrelor.Sherlock.Game.Model.Bank.CoinPackData>
			    {
			        purchaseItem = new Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemData
			        {
			            uid = "sherlock.coins.pack_5",
			            type = Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemType.CoinPack,
			            price = new Zalrelor.Sherlock.Game.Model.Purchase.PriceData
			            {
			                currency = Zalrelor.Sherlock.Game.Model.Purchase.CurrencyData.rub
			            }
			        },
			        data = new Zalrelor.Sherlock.Game.Model.Bank.CoinPackData
			        {
			            amountCoins = 53000,
			        },
			    },
			    new Zalrelor.Sherlock.Game.Model.Purchase.ProductData<Zalrelor.Sherlock.Game.Model.Bank.CoinPackData>
			    {
			        purchaseItem = new Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemData
			        {
			            uid = "sherlock.coins.pack_6",
			            type = Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemType.CoinPack,
			            price = new Zalrelor.Sherlock.Game.Model.Purchase.PriceData
			            {
			                currency = Zalrelor.Sherlock.Game.Model.Purchase.CurrencyData.rub
			            }
			        },
			        data = new Zalrelor.Sherlock.Game.Model.Bank.CoinPackData
			        {
			            amountCoins = 150000,
			        },
			    },
			    new Zalrelor.Sherlock.Game.Model.Purchase.ProductData
			    {
			        purchaseItem = new Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemData
			        {
			            uid = "sherlock.lives.restore",
			            type = Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemType.RestoreLives,
			            price = new Zalrelor.Sherlock.Game.Model.Purchase.PriceData
			            {
			                value = 1000,
			                currency = Zalrelor.Sherlock.Game.Model.Purchase.CurrencyData.coins
			            }
			        }
			    },
			    new Zalrelor.Sherlock.Game.Model.Purchase.ProductData<System.UInt32>
			    {
			        purchaseItem = new Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemData
			        {
			            uid = "sherlock.lives.unlimited",
			            type = Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemType.UnlimitedLives,
			            price = new Zalrelor.Sherlock.Game.Model.Purchase.PriceData
			            {
			                currency = Zalrelor.Sherlock.Game.Model.Purchase.CurrencyData.rub
			            }
			        },
			        data = 86400,
			    },
			    new Zalrelor.Sherlock.Game.Model.Purchase.ProductData<Zalrelor.Sherlock.Game.Model.Booster.BoosterData>
			    {
			        count = 3,
			        purchaseItem = new Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemData
			        {
			            uid = "sherlock.booster.rainbow",
			            type = Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemType.Booster,
			            price = new Zalrelor.Sherlock.Game.Model.Purchase.PriceData
			            {
			                value = 1200,
			                currency = Zalrelor.Sherlock.Game.Model.Purchase.CurrencyData.coins
			            }
			        },
			        data = new Zalrelor.Sherlock.Game.Model.Booster.BoosterData
			        {
			            type = Zalrelor.Sherlock.Game.Model.Booster.BoosterType.Rainbow,
			            availabilityLevel = 3,
			        },
			    },
			    new Zalrelor.Sherlock.Game.Model.Purchase.ProductData<Zalrelor.Sherlock.Game.Model.Booster.BoosterData>
			    {
			        count = 3,
			        purchaseItem = new Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemData
			        {
			            uid = "sherlock.booster.bombs",
			            type = Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemType.Booster,
			            price = new Zalrelor.Sherlock.Game.Model.Purchase.PriceData
			            {
			                value = 900,
			                currency = Zalrelor.Sherlock.Game.Model.Purchase.CurrencyData.coins
			            }
			        },
			        data = new Zalrelor.Sherlock.Game.Model.Booster.BoosterData
			        {
			            type = Zalrelor.Sherlock.Game.Model.Booster.BoosterType.Bombs,
			            availabilityLevel = 2,
			        },
			    },
			    new Zalrelor.Sherlock.Game.Model.Purchase.ProductData<Zalrelor.Sherlock.Game.Model.Booster.BoosterData>
			    {
			        count = 3,
			        purchaseItem = new Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemData
			        {
			            uid = "sherlock.booster.explosive",
			            type = Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemType.Booster,
			            price = new Zalrelor.Sherlock.Game.Model.Purchase.PriceData
			            {
			                value = 6000,
			                currency = Zalrelor.Sherlock.Game.Model.Purchase.CurrencyData.coins
			            }
			        },
			        data = new Zalrelor.Sherlock.Game.Model.Booster.BoosterData
			        {
			            type = Zalrelor.Sherlock.Game.Model.Booster.BoosterType.Explosive,
			            availabilityLevel = 6,
			        },
			    },
			    new Zalrelor.Sherlock.Game.Model.Purchase.ProductData<Zalrelor.Sherlock.Game.Model.Booster.BoosterData>
			    {
			        count = 3,
			        purchaseItem = new Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemData
			        {
			            uid = "sherlock.booster.hammer",
			            type = Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemType.Booster,
			            price = new Zalrelor.Sherlock.Game.Model.Purchase.PriceData
			            {
			                value = 1500,
			                currency = Zalrelor.Sherlock.Game.Model.Purchase.CurrencyData.coins
			            }
			        },
			        data = new Zalrelor.Sherlock.Game.Model.Booster.BoosterData
			        {
			            type = Zalrelor.Sherlock.Game.Model.Booster.BoosterType.Hammer,
			            availabilityLevel = 2,
			        },
			    },
			    new Zalrelor.Sherlock.Game.Model.Purchase.ProductData<Zalrelor.Sherlock.Game.Model.Booster.BoosterData>
			    {
			        count = 3,
			        purchaseItem = new Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemData
			        {
			            uid = "sherlock.booster.moves",
			            type = Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemType.Booster,
			            price = new Zalrelor.Sherlock.Game.Model.Purchase.PriceData
			            {
			                value = 1200,
			                currency = Zalrelor.Sherlock.Game.Model.Purchase.CurrencyData.coins
			            }
			        },
			        data = new Zalrelor.Sherlock.Game.Model.Booster.BoosterData
			        {
			            type = Zalrelor.Sherlock.Game.Model.Booster.BoosterType.Moves,
			            availabilityLevel = 2,
			        },
			    },
			    new Zalrelor.Sherlock.Game.Model.Purchase.ProductData<Zalrelor.Sherlock.Game.Model.KitOfMovesExtended.KitOfMovesExtendedData>
			    {
			        count = 5,
			        purchaseItem = new Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemData
			        {
			            uid = "sherlock.add_moves.pack_1",
			            type = Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemType.KitOfMovesExtended,
			            price = new Zalrelor.Sherlock.Game.Model.Purchase.PriceData
			            {
			                value = 900,
			                currency = Zalrelor.Sherlock.Game.Model.Purchase.CurrencyData.coins
			            }
			        },
			        data = new Zalrelor.Sherlock.Game.Model.KitOfMovesExtended.KitOfMovesExtendedData
			        {
			            localizedDesc = "Дополнительно +5 ходов для прохождения уровня",
			        },
			    },
			    new Zalrelor.Sherlock.Game.Model.Purchase.ProductData<Zalrelor.Sherlock.Game.Model.KitOfMovesExtended.KitOfMovesExtendedData>
			    {
			        count = 5,
			        purchaseItem = new Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemData
			        {
			            uid = "sherlock.add_moves.pack_2",
			            type = Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemType.KitOfMovesExtended,
			            price = new Zalrelor.Sherlock.Game.Model.Purchase.PriceData
			            {
			                value = 1200,
			                currency = Zalrelor.Sherlock.Game.Model.Purchase.CurrencyData.coins
			            }
			        },
			        data = new Zalrelor.Sherlock.Game.Model.KitOfMovesExtended.KitOfMovesExtendedData
			        {
			            listBoosterTypes = new Zalrelor.Sherlock.Game.Model.Booster.BoosterType[] {
			             Zalrelor.Sherlock.Game.Model.Booster.BoosterType.Hammer,
			            },
			            localizedDesc = "Дополнительно +5 ходов для прохождения уровня и молоток",
			        },
			    },
			    new Zalrelor.Sherlock.Game.Model.Purchase.ProductData<Zalrelor.Sherlock.Game.Model.KitOfMovesExtended.KitOfMovesExtendedData>
			    {
			        count = 5,
			        purchaseItem = new Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemData
			        {
			            uid = "sherlock.add_moves.pack_3",
			            type = Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemType.KitOfMovesExtended,
			            price = new Zalrelor.Sherlock.Game.Model.Purchase.PriceData
			            {
			                value = 1500,
			                currency = Zalrelor.Sherlock.Game.Model.Purchase.CurrencyData.coins
			            }
			        },
			        data = new Zalrelor.Sherlock.Game.Model.KitOfMovesExtended.KitOfMovesExtendedData
			        {
			            listBoosterTypes = new Zalrelor.Sherlock.Game.Model.Booster.BoosterType[] {
			             Zalrelor.Sherlock.Game.Model.Booster.BoosterType.Hammer,
			            },
			            listBonusTypes = new Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboType[] {
			             Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo.ComboType.Bomb,
			            },
			            localizedDesc = "Дополнительно +5 ходов для прохождения уровня, молоток и бомба",
			        },
			    },
			    new Zalrelor.Sherlock.Game.Model.Purchase.ProductData
			    {
			        purchaseItem = new Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemData
			        {
			            uid = "sherlock.actions.speed_up",
			            type = Zalrelor.Sherlock.Game.Model.Purchase.PurchaseItemType.SpeedUpAction,
			            price = new Zalrelor.Sherlock.Game.Model.Purchase.PriceData
			            {
			                value = 1000,
			                currency = Zalrelor.Sherlock.Game.Model.Purchase.CurrencyData.coins,
			                shiftStep = 100
			            }
			        }
			    },
			};
			// The finished object is published to the static field only here, after all entries
			// are built. The remaining entries are as follows. The lives.restore and
			// actions.speed_up items are plain ProductData priced at 1000 coins each, and the
			// speed-up price also sets shiftStep to 100. The lives.unlimited item is a
			// ProductData<uint> with data 86400 and a rub price.
			data = __data;
        }
    }
}
#pragma warning restore
