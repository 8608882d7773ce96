/*
 * Tests two integers against a flag set of relations and returns true when any set flag holds.
 * With Less and Equal both set, 3 vs 3 and 2 vs 3 pass, but 4 vs 3 fails.
 */
using Zalrelor.Sherlock.Support.Enum;

namespace Zalrelor.Sherlock.Support.Extension
{
    public static class MathRelationExtension
    {
        #region Methods

        /// <summary>
        /// Проверить два числа.
        /// </summary>
        public static bool Check(this MathRelation relation, int a, int b)
        {
            if ((relation & MathRelation.Equal) == MathRelation.Equal && a == b)
                return true;
            if ((relation & MathRelation.Less) == MathRelation.Less && a < b)
                return true;
            if ((relation & MathRelation.Greater) == MathRelation.Greater && a > b)
                return true;

            return false;
        }

        #endregion
    }
}
