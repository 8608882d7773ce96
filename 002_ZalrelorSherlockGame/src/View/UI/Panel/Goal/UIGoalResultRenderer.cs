/*
 * Goal renderer whose count label shows progress as collected over total instead of the remaining
 * count.
 */
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.View.UI.Text;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.Goal
{
    public class UIGoalResultRenderer : UIGoalRenderer
    {
        public const string COLOR_PROCEED_COUNT = "#f93634";

        protected override void OnDataChanged(string propertyName = null)
        {
            // Runs after the base on every change. For example, 10 total with 4 remaining passes 6
            // and 10 with the colour constant, and a completed goal shows 10/10.
            base.OnDataChanged(propertyName);

            if (_data != null)
            {
                if (_countDisplay?.value != null)
                {
                    _countDisplay.value.text = _data.isCompleted
                        ? $"{_data.countTotal}/{_data.countTotal}" 
                        : StringUtil.ColoredValueOfCount(_data.countTotal - _data.countRemaining, _data.countTotal, COLOR_PROCEED_COUNT);
                }
            }
        }

        public override string ToString() => $"{nameof(UIGoalResultRenderer)}{{name={name}}}";
    }
}
