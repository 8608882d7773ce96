/*
 * Task that walks a character to a named move point on the current scene and then turns it to that
 * point's destination rotation. When executed it looks up the character view by the character's
 * uid and the point view by the point uid. It then builds a route from the point's path nodes
 * followed by the point itself and runs a move child task. When the move succeeds, a rotation
 * child task runs and finishes this task. Child tasks come from the factory passed in. If any
 * lookup fails, the task fails with a character error code naming what was missing, or with an
 * invalid-speed error when creating the move rejects the multiplier.
 */
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.View.Scene;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Character
{
    public class CharacterWalkToPointTask : CharacterViewTask<object>
    {
        private ICharacterViewTaskFactory _characterViewTaskFactory;
        private ICharacter                _character;
        private IIsoCharacterView         _view;
        private IMovePoint                _point;
        private string                    _pointUid;
        private IEntityAnimation          _animation;
        private float                     _speedMultiply;

        private bool _isPlayAnimation;

        private ISceneViewController _sceneViewController;

        /// <summary>
        /// Only inputs are validated here; the view and point are resolved in DoExecute, so they
        /// reflect the scene as it is when the task actually runs.
        /// </summary>
        public CharacterWalkToPointTask(
            [NotNull] ICharacterViewTaskFactory characterViewTaskFactory,
            [NotNull] ICharacter                character,
            [NotNull] ISceneViewController      sceneViewController,
            [NotNull] string                    pointUid,
            IEntityAnimation                    animation       = null,
            float                               speedMultiply   = 1f,
            bool                                isPlayAnimation = true) : base(null)
        {
            if (characterViewTaskFactory == null)
            {
                throw new System.ArgumentNullException(nameof(characterViewTaskFactory));
            }

            if (character == null)
            {
                throw new System.ArgumentNullException(nameof(character));
            }

            if (sceneViewController == null)
            {
                throw new System.ArgumentNullException(nameof(sceneViewController));
            }

            if (string.IsNullOrEmpty(pointUid))
            {
                throw new ArgumentNullOrEmptyException(nameof(pointUid), pointUid);
            }

            _characterViewTaskFactory = characterViewTaskFactory;
            _sceneViewController      = sceneViewController;
            _character                = character;
            _pointUid                 = pointUid;
            _animation                = animation;
            _speedMultiply            = speedMultiply;
            _isPlayAnimation          = isPlayAnimation;
        }

        protected override void DoExecute()
        {
            // Both lookups go through the null-conditional, so a missing scene view leaves both
            // null and lands in the error branch, where that case is tested first.
            _view  = _sceneViewController.view?.GetView<IIsoCharacterView>(_character.uid);
            _point = _sceneViewController.view?.GetView<IMovePoint>(_pointUid);

            if (_view != null && _point != null)
            {
                var path           = _point.path;
                // The route always gets one extra slot for the point itself. Example: a path of 3
                // nodes gives 4 entries, the node iso positions at indices 0 to 2 and the point's
                // iso position at 3. A null path gives a single entry holding just the point
                // position.
                var pathLength     = path?.Length ?? 0;
                var fullPath       = new Vector3[pathLength + 1];

                if (path != null)
                {
                    for (var i = 0; i < pathLength; i++)
                    {
                        fullPath[i] = path[i].isoPosition;
                    }
                }

                fullPath[pathLength] = _point.isoPosition;

                ITask<object> moveTask;
                // Only ArgumentOutOfRangeException is translated into the invalid-speed error; any
                // other exception from creating the move, such as the InvalidOperationException
                // for missing navigation, propagates out of DoExecute.
                try
                {
                    moveTask = _characterViewTaskFactory.CreateCharacterMove(fullPath, _view, _animation, _speedMultiply, _isPlayAnimation);
                }
                catch (System.ArgumentOutOfRangeException)
                {
                    FailWith(
                        CharacterErrorCode.domain,
                        CharacterErrorCode.INVALID_SPEED_MULTIPLY,
                        "The speed multiply has the invalid value.",
                        Lang.characterErrorInvalidSpeedMultiplyMsg);
                    
                    // Returning after FailWith keeps the child task from being started on a failed
                    // task.
                    return;
                }

                // The route is followed by the child task, and OnMoveComplete decides whether to
                // rotate or finish.
                ExecuteChildTask(moveTask, OnMoveComplete);
            }
            else
            {
                string message;
                int code;

                // The checks run from broadest to narrowest: no scene view at all, then both view
                // and point missing, then exactly one of them.
                if (_sceneViewController.view == null)
                {
                    message = "Scene view is missing.";
                    code    = CharacterErrorCode.SCENE_VIEW_NOT_FOUND;
                }
                else if (_view == null && _point == null)
                {
                    message = "View for " + _character.uid + " and point " + _pointUid + " are missing";
                    code    = CharacterErrorCode.CHARACTER_VIEW_AND_POINT_NOT_FOUND;
                }
                else
                {
                    if (_view == null)
                    {
                        code = CharacterErrorCode.CHARACTER_VIEW_NOT_FOUND;
                    }
                    else code = CharacterErrorCode.POINT_NOT_FOUND;

                    // Example: with the view missing the message reads "View for " plus the
                    // character uid plus " is missing", while a missing point gives "Point " plus
                    // the point uid plus " is missing".
                    message = (_view == null ? "View for " + _character.uid : "Point " + _pointUid) + " is missing";
                }

                Fail(new Error(CharacterErrorCode.domain, code, message, Lang.errorCharacterMoveFailedMsg.ToString()));
            }
        }

        protected override void DoInterrupt()
        {
            // Completion must be done anyways!!
        }

        /// <summary>
        /// Releases every reference, including the view and point cached during DoExecute;
        /// _speedMultiply and _isPlayAnimation are value fields and stay as they are.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _characterViewTaskFactory = null;
            _view                     = null;
            _character                = null;
            _point                    = null;
            _pointUid                 = null;
            _sceneViewController      = null;
            _animation                = null;
        }

        /// <summary>
        /// Uses the view and point cached in DoExecute, so it relies on DoExecute having resolved
        /// both. On success the rotation's result becomes this task's result; on failure the move's
        /// result, including its error, is forwarded unchanged via CompleteByChild and no rotation
        /// happens.
        /// </summary>
        private void OnMoveComplete(ITaskResult<ITask<object>, object> moveResult)
        {
            if (!isWorkingPhase)
            {
                // Handling of prohibited transition, eg. DoInterrupt during completion.
                return; 
            }

            if (moveResult.error == null)
            {
                var rotationTask = _characterViewTaskFactory.CreateRotation(_view, _point.destRotation);
                ExecuteChildTaskAndComplete(rotationTask);
            }
            else
            {
                CompleteByChild(moveResult);
            }
        }
    }
}
