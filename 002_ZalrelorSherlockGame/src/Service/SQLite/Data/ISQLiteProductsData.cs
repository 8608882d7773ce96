/*
 * Exposes the products array held as SQLite product data.
 */
using Zalrelor.Sherlock.Game.Model.Purchase;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Data
{
  public interface ISQLiteProductsData
  {
    ProductData[] products { get; }
  }
}
