/*
 * Product badges as bit flags; Bestseller | BestDeal gives 3.
 */
using System;

namespace Zalrelor.Sherlock.Game.Model.Product
{
    [Flags]
    public enum ProductBadge
    {
        None = 0x0000,
        Bestseller = 0x0001,
        BestDeal = 0x0002
    }
}
