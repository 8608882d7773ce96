/*
 * Builds character models and the character collection. The data overload resolves the
 * localization manager from the main dependency container on each call and turns the data's
 * localized name key into a display name. It then goes through the uid and name overload, which
 * checks both strings and constructs the model.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.Sherlock.Game.Model;

namespace Zalrelor.Sherlock.Game.Controller.Character {
    /// <summary>
    /// Factory-класс для формирования элементов модели для представления персонажа.
    /// </summary>
    public class CharacterFactory : Factory, ICharacterFactory {
        private IDependencyInjection _di = null;

        /// <summary>
        /// The container is kept so that the localization manager is resolved when a character is
        /// created, not when the factory is built.
        /// </summary>
        public CharacterFactory([JetBrains.Annotations.NotNull]IDependencyInjection di) {
            if (di == null) {
                throw new System.ArgumentNullException("di");
            }

            this._di = di;
        }

        /// <summary>
        /// Создать модель персонажа.
        /// </summary>
        /// <param name="uid">UID персонажа</param>
        /// <param name="localizedName">Отображаемое имя персонажа</param>
        public ICharacter CreateCharacter(string uid, string localizedName) {
            if (string.IsNullOrEmpty(uid)) {
                throw new ArgumentNullOrEmptyException("uid", uid);
            }

            if (string.IsNullOrEmpty(localizedName)) {
                throw new ArgumentNullOrEmptyException("localizedName", localizedName);
            }

			return new Model.Character.Character(uid, localizedName);
        }

        /// <summary>
        /// Создать модель персонажа.
        /// </summary>
        /// <param name="data">Информация о персонаже</param>
        public ICharacter CreateCharacter(CharacterData data) {
            if (data == null) {
				throw new System.ArgumentNullException("data");
            }

			var localizationManager = this._di.main.Resolve<ILocalizationManager>();
			// If this returns null or empty, the overload below throws
			// ArgumentNullOrEmptyException for localizedName, so creation fails instead of
			// producing a character without a name.
			var localizedName = localizationManager.GetString(data.localizedNameKey);

			return this.CreateCharacter(data.uid, localizedName);
        }

        /// <summary>
        /// Создать объект для хранения списка персонажей.
        /// </summary>
        public ICharacters CreateCharacters() {
            return new Model.Character.Characters();
        }

        /// <summary>
        /// Only the container reference is dropped; it is not owned here.
        /// </summary>
        override protected void DoManagedDispose() {
            this._di = null;
        }
    }
}
