/*
 * Declares a controller whose Setup receives the character and input controllers it works with.
 */
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.Input;
using JetBrains.Annotations;


namespace Zalrelor.Sherlock.Game.Controller.LocationLifeSimulation
{
    public interface ILocationLifeSimulationController : IController
    {
        void Setup(
            [NotNull] ICharacterController characterController,
            [NotNull] IInputController inputController);
    }
}
