/*
 * Renders one mission action as a progress marker. On each data change it shows the completion
 * image for a completed action and hides it otherwise, including when no action is set.
 */
namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    using Zalrelor.Sherlock.Game.Model.Investigation;
    using Zalrelor.Sherlock.Game.View.Component.Data;
    using Zalrelor.Sherlock.Game.View.UI.Image;
    using JetBrains.Annotations;
    using UnityEngine;

    public class MissionActionProgressRenderer : DataRenderer<IMissionAction>, IMissionActionProgressRenderer
    {
        [SerializeField]
        UIImageField _completeImage;

        public IUIImage completeImage
        {
            get => _completeImage?.value;
            set
            {
                if (_completeImage == null)
                {
                    // The field is created on first assignment, so code can set an image even when
                    // none was assigned in the inspector.
                    _completeImage = new UIImageField();
                }

                _completeImage.value = value;
            }
        }

        protected override void OnDataChanged([CanBeNull] string propertyName = null)
        {
            // A null action counts as not completed, so the image is hidden.
            _completeImage?.value?.SetActive(_data?.isCompleted ?? false);
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            _completeImage?.Dispose();
            _completeImage = null;
        }
    }
}
