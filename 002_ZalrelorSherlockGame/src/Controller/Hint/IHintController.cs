/*
 * Sets up hint handling and then works on single hints. Setup hands over UI and prefab
 * controllers, an object manager and a hint task factory, while ShowHint, HideHint and
 * IsHintShowed each take the same kind of non-null IUIHint instance.
 */
using JetBrains.Annotations;

using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Prefab;
using Zalrelor.Sherlock.Game.Controller.Popup;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.UI.Hint;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Support.Attribute;

namespace Zalrelor.Sherlock.Game.Controller.Hint
{
    public interface IHintController : IPopupBaseController
    {
        void Setup([NotNull] IUIController uiController, [NotNull] IPrefabController prefabController, [NotNull] IObjectManager objectManager, [NotNull] IHintTaskFactory taskFactory);
        void ShowHint([NotNull] IUIHint hint);
        void HideHint([NotNull] IUIHint hint);
        bool IsHintShowed([NotNull] IUIHint hint);
        /// <summary>
        /// Creates a hint of whatever reference type the caller names, built from the given asset.
        /// </summary>
        THint CreateHint<THint>([NotNull] IAsset hintAsset) where THint : class;
    }
}
