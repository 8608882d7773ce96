/*
 * UI component view that adds only a named ToString to the IGroupView contract.
 */
using Zalrelor.Sherlock.Game.Component;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI
{
    public class GroupView : UIComponentView, IGroupView
    {
        public override string ToString()
        {
            return "GroupView{name=" + this.name + "}";
        }
    }
}
