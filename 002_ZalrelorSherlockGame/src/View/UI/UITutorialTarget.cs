/*
 * Marks a UI element as a tutorial target. It reports its world-space UI bounds, grown by the
 * serialized padding, and a serialized corner radius.
 */
using Zalrelor.Sherlock.Game.View.Tutorial;
using Zalrelor.Sherlock.Support.Extension;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI
{
    public class UITutorialTarget : UIComponent, ITutorialTargetObject
    {
        [SerializeField]
        private float _boundsPadding;

        [SerializeField]
        private float _cornersRadius = -1;

        public float cornersRadius => _cornersRadius;

        protected override void DoManagedDispose()
        {
        }

        public Rect GetBounds()
        {
            // Padding is applied inside the extension helper, not here.
            return MonoBehaviourExtension.GetUIBoundsInWorldSpace(this, _boundsPadding);
        }
    }
}
