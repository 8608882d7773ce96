/*
 * Screen-change task for location screens: it hands its five controller and view dependencies
 * unchanged to ChangeScreenTask and offers a two-argument Setup that calls the base three-argument
 * Setup with the third argument fixed to false.
 */
using DG.Tweening;
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.Scene;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
    public class ShowLocationScreenTask : ChangeScreenTask
    {
        /// <summary>
        /// Holds no state of its own; every dependency goes straight to the base constructor.
        /// </summary>
        public ShowLocationScreenTask([NotNull] IUIController uiController,
                                      [NotNull] ITimeController timeController,
                                      [NotNull] IAudioController audioController,
                                      [NotNull] IGameView gameView,
                                      [NotNull] IGameCamera gameCamera)
            : base(uiController, timeController, audioController, gameView, gameCamera)
        {
        }

        /// <summary>
        /// Callers of this overload cannot choose the base Setup's third argument; it is always
        /// false here.
        /// </summary>
        public void Setup([NotNull] ISceneView sceneView, [NotNull] ICameraDisplay locationCamera)
        {
            this.Setup(sceneView, locationCamera, false);
        }
    }
}
