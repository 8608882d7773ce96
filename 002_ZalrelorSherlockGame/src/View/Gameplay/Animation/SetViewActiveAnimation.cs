/*
 * One-shot task that switches a view's game object on or off in DoExecute and succeeds at once.
 * Setup only stores the view and the state; it does not mark setup as complete, so DoExecute does
 * no setup check.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Animation;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation
{
    /// <summary>
    /// Анимация, выполняющая включение или выключение объекта.
    /// </summary>
    public class SetViewActiveAnimation : Zalrelor.Sherlock.Game.View.Animation.Animation
    {
        #region Поля

        private IGameObject _view;
        private bool _active;

        #endregion

        #region Методы

        public void Setup(
            [NotNull] IGameObject view,
            bool active)
        {
            if (view == null) throw new System.ArgumentNullException(nameof(view));

            _view = view;
            _active = active;
        }

        protected override void DoExecute()
        {
            // When the view has no game object, nothing is toggled and the task still succeeds.
            var gameObject = _view.GetGameObject();
            if (gameObject != null)
                gameObject.SetActive(_active);

            Succeed();
        }

        protected override void DoManagedDispose()
        {
            _view = null;
        }

        protected override void DoInterrupt()
        {
        }

        #endregion
    }
}
