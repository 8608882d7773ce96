/*
 * Serializable save record that pairs an item uid with that item's state, stored as a JSON string.
 */
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.Model.SceneSave
{
    [System.Serializable]
    public class PersistentItem
    {
        public string uid;
        public string dataJson;
    }
}
