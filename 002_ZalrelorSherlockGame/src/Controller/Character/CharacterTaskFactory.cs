/*
 * Builds the task that switches the player's character: each call resolves a
 * ChangePlayerCharacterTask through the base factory and sets it up with the uid.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Character {
	public class CharacterTaskFactory : FactoryByDependencyInjection, ICharacterTaskFactory {
		public CharacterTaskFactory([JetBrains.Annotations.NotNull]IDependencyInjection dependencyInjection) : base(dependencyInjection) {}

		public ITask<object> CreateChangePlayerCharacter(string characterUid) {
			var task = this.Resolve<ChangePlayerCharacterTask>();
			task.Setup(characterUid);

			return task;
		}

		override protected void DoManagedDispose() {}
	}
}
