/*
 * Declares control of playable characters. Setup wires in the window, scene view and player
 * controllers plus three factories. InitCharacters and ClearCharacters fill and empty the
 * character set, and lookups go by uid string. Walking, moving and animation are offered as tasks
 * keyed by character uid. These mirror ICharacterViewTaskFactory methods that take character
 * models instead, and there is one walk that reports completion through a callback.
 */
using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Character
{
    /// <summary>
    /// Both completion delegates have the same signature and receive an IResult&lt;object&gt;.
    /// WalkToPoint takes the move variant.
    /// </summary>
    public delegate void AnimationDidCompleteCallback(UnityCoreLib.Core.Result.IResult<object> result);

    public delegate void MoveDidCompleteCallback(UnityCoreLib.Core.Result.IResult<object> result);

    /// <summary>
    /// Управляет играбельными персонажами.
    /// </summary>
    public interface ICharacterController : IController
    {
        /// <summary>
        /// Marked CanBeNull, so callers need to check it before use.
        /// </summary>
        [CanBeNull]
        ICharacters characters { get; }   

        void Setup([NotNull] Window.IWindowController windowController,
            [NotNull] View.Scene.ISceneViewController sceneViewController,
            [NotNull] Player.IPlayerController playerController,
            [NotNull] ICharacterFactory characterFactory,
            [NotNull] ICharacterViewTaskFactory characterViewTaskFactory,
            [NotNull] ICharacterTaskFactory characterTaskFactory);



        void InitCharacters([NotNull] ICharacter[] models);
        void ClearCharacters();

        /// <summary>
        /// Marked CanBeNull, so a uid that matches no character may give null.
        /// </summary>
        [CanBeNull]
        ICharacter GetCharacter([NotNull] string uid);
        ITask<object> CreateChangePlayerCharacter([NotNull, NotEmpty] string characterUid);
        
        /// <summary>
        /// speedMultiply defaults to 1.0, leaving speed unscaled, and isPlayAnimation defaults to
        /// true.
        /// </summary>
        [NotNull]
        ITask<object> CreateWalkToPoint([NotNull] string characterUid, [NotNull] string pointUid, IEntityAnimation animation = null, float speedMultiply = 1.0f, bool isPlayAnimation = true);

        /// <summary>
        /// This is the callback form of walking. It returns no task and reports completion through
        /// onComplete, which may be left out.
        /// </summary>
        void WalkToPoint([NotNull] string characterUid, [NotNull] string pointUid, MoveDidCompleteCallback onComplete = null);

        [NotNull]
        ITask<object> CreateApplyAnim([NotNull] string characterUid, IEntityAnimation animation = null);
        
        [NotNull]
        ITask<object> CreateResetAnim([NotNull] string characterUid);

        [NotNull]
        ITask<object> CreateCharacterMove(Vector3[] positions, [NotNull] ICharacter character, IEntityAnimation animation = null);

        /// <summary>
        /// The view task factory's matching method also takes the input window. This one does not.
        /// </summary>
        [NotNull]
        ITask<object> CreateShowCharacterInputNameWindow([NotNull] IPlayer player, bool isCancellable);
    }
}
