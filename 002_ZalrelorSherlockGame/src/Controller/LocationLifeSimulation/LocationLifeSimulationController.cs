/*
 * Stores the character and input controllers passed to Setup and marks setup complete. Both are
 * checked for null before either is stored, so a Setup that throws leaves neither set. Disposal
 * drops both references without disposing either controller.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Input;

namespace Zalrelor.Sherlock.Game.Controller.LocationLifeSimulation
{
	public class LocationLifeSimulationController : Controller, ILocationLifeSimulationController
	{
		private ICharacterController _characterController;
		private IInputController _inputController;

        protected override LogSection defaultLogSection { get { return LogSection.LocationLifeSimulation; } }

        #region methods

        public void Setup(ICharacterController characterController, IInputController inputController)
		{
			if (characterController == null)
				throw new ArgumentNullException("characterController");
            if (inputController == null)
                throw new ArgumentNullException("inputController");

            this._characterController = characterController;
            this._inputController = inputController;

			// SetupComplete runs only after both references are in place.
			SetupComplete();
		}

		protected override void DoManagedDispose()
		{
			_inputController = null;
            _characterController = null;
		}
		#endregion
	}
}
