/*
 * Response payload that carries a single boolean value as IData.
 */
using Zalrelor.Sherlock.Game.Model.Data;

namespace Zalrelor.Sherlock.Game.Model.Response
{
    public class BoolResponseData : IData
    {
        public bool value;
    }
}
