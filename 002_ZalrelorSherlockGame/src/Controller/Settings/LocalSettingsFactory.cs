/*
 * Supplies a new LocalSettings model on each call and holds no state to dispose.
 */
namespace Zalrelor.Sherlock.Game.Controller.Settings {
	public class LocalSettingsFactory : Factory, ILocalSettingsFactory {
		public Model.Settings.ILocalSettings CreateLocalSettings() {
			return new Model.Settings.LocalSettings();
		}

		protected override void DoManagedDispose() {
		}
	}
}
