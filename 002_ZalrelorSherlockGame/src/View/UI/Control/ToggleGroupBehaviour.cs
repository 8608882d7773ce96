/*
 * Unity ToggleGroup whose enabled flag is exposed as isEnabled, so IToggleGroupBehaviour users can
 * switch the group.
 */
using JetBrains.Annotations;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Control
{
    /// <summary>
    /// Компонент тогл-группы.
    /// </summary>
    public class ToggleGroupBehaviour : ToggleGroup, IToggleGroupBehaviour
    {
        public bool isEnabled
        {
            get => enabled;
            
            set => enabled = value;
        }
    }
}
