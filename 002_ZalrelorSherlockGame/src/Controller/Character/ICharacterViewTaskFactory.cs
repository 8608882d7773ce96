/*
 * Builds view-level character tasks: rotating a character view, walking to a named point, moving
 * along a list of positions, applying or resetting an animation, and showing the name input
 * window. Where offered, animation defaults to null, speedMultiply to 1 and isPlayAnimation to
 * true.
 */
using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.View.Character;
using Zalrelor.Sherlock.Game.View.UI.Window.Input;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Character
{
    public interface ICharacterViewTaskFactory : IFactory
    {
        [NotNull]
        ITask<object> CreateRotation([NotNull] IIsoCharacterView view, Quaternion toRotation);

        [NotNull]
        ITask<object> CreateWalkToPoint([NotNull]ICharacter character, [NotNull] string pointUid, IEntityAnimation animation = null, float speedMultiply = 1.0f, bool isPlayAnimation = true);

        /// <summary>
        /// This is the lower-level path move. It takes the view and explicit positions, while
        /// CreateWalkToPoint takes the model and a point uid.
        /// </summary>
        [NotNull]
        ITask<object> CreateCharacterMove(Vector3[] positions, [NotNull] IIsoCharacterView view, IEntityAnimation animation = null, float speedMultiply = 1.0f, bool isPlayAnimation = true);

        [NotNull]
        ITask<object> CreateShowCharacterInputNameWindow([NotNull] IPlayer player, IUIInputNameWindow window, bool isCancellable);

        [NotNull]
        ITask<object> CreateApplyAnim([NotNull] ICharacter character, IEntityAnimation animation = null);

        [NotNull]
        ITask<object> CreateResetAnim([NotNull] ICharacter character);
    }
}
