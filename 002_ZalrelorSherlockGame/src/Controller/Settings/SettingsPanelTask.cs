/*
 * Base class for tasks that work on a settings panel with an animation factory. It rejects null
 * for either argument and exposes both to subclasses. It reports errors in the settings error
 * domain and logs to the Settings section. Disposal only drops the two references.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.Settings {
	public abstract class SettingsPanelTask : TaskBase {
		#region Protected fields
		protected Game.View.UI.Panel.Settings.IUISettingsPanel _panel;
		protected View.UI.Animation.IUIAnimationFactory _animationFactory;
		#endregion

		protected SettingsPanelTask([NotNull] View.UI.Animation.IUIAnimationFactory animationFactory,
			[NotNull] Game.View.UI.Panel.Settings.IUISettingsPanel panel) : base() {
			_animationFactory = animationFactory ?? throw new ArgumentNullException("animationFactory");
			_panel = panel ?? throw new ArgumentNullException("panel");
		}

		#region overrides
		protected override string errorDomain {
			get {
				return SettingsErrorCode.domain;
			}
		}

		protected override LogSection defaultLogSection {
			get {
				return LogSection.Settings;
			}
		}

		protected override void DoManagedDispose() {
			_panel = null;
			_animationFactory = null;
		}
		#endregion
	}
}
