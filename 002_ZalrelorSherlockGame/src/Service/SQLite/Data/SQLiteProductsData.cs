/*
 * Holds a settable array of product records exposed through ISQLiteProductsData.
 */
using Zalrelor.Sherlock.Game.Model.Purchase;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Data
{
	public class SQLiteProductsData : ISQLiteProductsData
	{
		public ProductData[] products { get; set; }
	}
}
