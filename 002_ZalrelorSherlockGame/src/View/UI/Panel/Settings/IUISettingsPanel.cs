using System;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Model.Settings;
using Zalrelor.Sherlock.Game.Component.Physics;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Raycast;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.Settings
{
	/// <summary>
	/// UI-компонент, представляющий панель настроек.
	/// </summary>
	public interface IUISettingsPanel : IDisposableUIComponent, IBoxCollider2D
	{
		/// <summary>
		/// Buttons and the intercepting area the settings panel exposes to its controller.
		/// </summary>
		IUIButton musicButton { get; }
		IUIButton soundButton { get; }
		IUIButton sendReportButton { get; }
		IUIButton exitButton { get; }
		IUIRaycastInterceptingArea raycastInterceptingArea { get; }

		/// <summary>
		/// Parts used to animate opening and closing of the panel.
		/// </summary>
		IUISettingsPanelAnimationComponents animationComponents { get; }

		/// <summary>
		/// Accepts null local settings.
		/// </summary>
		void Setup([CanBeNull] ILocalSettings localSettings);
	}

	/// <summary>
	/// Набор компонентов для анимации панели настроек.
	/// </summary>
	public interface IUISettingsPanelAnimationComponents : IDisposable
	{
		/// <summary>
		/// Основная панель, отвечает за перемещение панели вверх/вниз.
		/// Так же панель родитель для кнопок.
		/// </summary>
		ITransformComponent panel { get; }
		
		/// <summary>
		/// Задний фон, отвечает за fade анимацию при перемещении панели.
		/// </summary>
		ITransformComponent background { get; }
		
		/// <summary>
		/// Компонент анимации кнопки выключения/включения звуков.
		/// </summary>
		IUIAnimated soundButtonAnimated { get; }
		
		/// <summary>
		/// Компонент анимации кнопки выключения/включения музыки.
		/// </summary>
		IUIAnimated musicButtonAnimated { get; }
		
		/// <summary>
		/// Компонент анимации кнопки отправки отчета о баге разработчикам.
		/// </summary>
		IUIAnimated reportButtonAnimated { get; }
		
		/// <summary>
		/// Компонент анимации кнопки выхода в лобби.
		/// </summary>
		IUIAnimated exitButtonAnimated { get; }
		
		/// <summary>
		/// Компонент анимации кнопки настроек, появление/исчезновения.
		/// </summary>
		IUIAnimated settingsButtonAnimated { get; }
	}
}
