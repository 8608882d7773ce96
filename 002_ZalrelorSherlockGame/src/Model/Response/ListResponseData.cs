/*
 * Generic response payload that wraps a list of items of type TItem.
 */
using Zalrelor.Sherlock.Game.Model.Data;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Model.Response
{
    public class ListResponseData<TItem> : IData
    {
        public IList<TItem> list { get; set; }
    }
}
