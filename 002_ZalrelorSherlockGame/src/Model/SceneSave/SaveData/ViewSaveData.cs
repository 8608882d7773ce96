
/*
 * Base save record for a view, holding only the active flag as a byte. IsEquivalent matches any
 * ViewSaveData, subclasses included, that has the same flag.
 */
namespace Zalrelor.Sherlock.Game.Model.SceneSave.SaveData
{
    public class ViewSaveData : IEntrySaveData
    {
        /// <summary>
        /// 1 - is active, 0 is not.
        /// </summary>
        public byte isActive;

        public virtual bool IsEquivalent(IEntrySaveData data)
        {
            var d = data as ViewSaveData;
            return d != null && isActive == d.isActive;
        }

        public override string ToString() => "IsoViewSaveData{isActive=" + isActive + "}";
    }
}
