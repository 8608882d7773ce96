/*
 * Booster view that can be toggled between Available and Selected, and that shows Selected for any
 * booster the context lists as chosen.
 */
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.State;

namespace Zalrelor.Sherlock.Game.View.UI.Gameplay
{
    public class UISelectableBoosterView : UIBoosterView
    {
        protected override void OnDataChanged(string propertyName = null)
        {
            base.OnDataChanged(propertyName);

            // Runs after the base state is set, so a match here overrides Available or
            // Unavailable. With no context, item or list, the base state stays.
            var stateBehaviour = _stateBehaviour?.value;
            if (stateBehaviour != null && _data != null)
            {
                var selectedBoosters = _context?.GetSelectedBoosters();
                if (selectedBoosters != null)
                {
                    var type = _data.item;
                    var i = selectedBoosters.Count;
                    // Scans the list from the end and stops at the first matching booster type.
                    while (i-- > 0)
                    {
                        if (type == selectedBoosters[i])
                        {
                            stateBehaviour.SetState(UIBoosterViewState.Selected);
                            return;
                        }
                    }
                }
            }
        }

        protected override void OnButtonClicked(ITrigger trigger)
        {
            var stateBehaviour = _stateBehaviour?.value;
            if (stateBehaviour != null)
            {
                // Only Available and Selected flip into each other, while Unavailable and None
                // stay as they are. The base call still forwards the click to the context
                // afterwards.
                if (stateBehaviour.currentState == UIBoosterViewState.Available)
                {
                    stateBehaviour.SetState(UIBoosterViewState.Selected);
                }
                else if (stateBehaviour.currentState == UIBoosterViewState.Selected)
                {
                    stateBehaviour.SetState(UIBoosterViewState.Available);
                }
            }
            
            base.OnButtonClicked(trigger);
        }
    }
}
