/*
 * Response payload that carries a single string value as IData.
 */
using Zalrelor.Sherlock.Game.Model.Data;

namespace Zalrelor.Sherlock.Game.Model.Response
{
    public class StringResponseData : IData
    {
        public string value;
    }
}
