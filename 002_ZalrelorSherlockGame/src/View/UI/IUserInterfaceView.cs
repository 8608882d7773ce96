/*
 * Root UI view contract. It exposes the UI camera, the window, inactive window, under-cover and
 * hint layers, and typed access to screens, preloaders, covers, sounds, the top panel transform
 * and the game panel.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Model.Gameplay;

namespace Zalrelor.Sherlock.Game.View.UI
{
  public interface IUserInterfaceView : IUIComponentView, IBoundsObject, ICanvasView
  {
    ICameraDisplay uiCamera { get; }

    /// <summary>
    /// Four layer behaviours, exposed as plain entity behaviours apart from the typed views below.
    /// </summary>
    IEntityBehaviour windowLayer { get; }
    IEntityBehaviour inactiveWindowLayer { get; }
    IEntityBehaviour windowLayerUnderCover { get; }
    IEntityBehaviour hintLayer { get; }
    Screen.ILocationScreenView locationScreen { get; }
    Preloader.ILocationChangePreloaderView locationChangePreloader { get; }
    Preloader.IInvestigationLaunchPreloaderView investigationLaunchPreloader { get; }
    Preloader.ILocationLaunchPreloaderView locationLaunchPreloader { get; }
    LocationTimeLabel.IUILocationTimeLabel locationTimeLabel { get; }
    ChapterTitle.IUIChapterTitle chapterTitle { get; }
    Raycast.IUIRaycastInterceptingArea raycastInterceptingArea { get; }
    Preloader.IMainPreloaderView mainPreloader { get; }
    Preloader.IPreloaderView gamePreloader { get; }
    Preloader.IMainLaunchScreenView mainLaunchScreenView { get; }
    Cover.IFillCover fillCover { get; }
    Cover.IVideoCover videoCover { get; }
    Sound.IUISounds uiSounds { get; }
    Animation.ITransformComponent topPanelTransform { get; }
    Panel.GameScreen.GamePanel.IUIGamePanel gamePanel { get; }

    /// <summary>
    /// GetElement takes either one name or a path array of names, and GetElements returns an array
    /// of the type. includeInactive defaults to false in all three.
    /// </summary>
    TComponent GetElement<TComponent>(string name, bool includeInactive = false);
    TComponent GetElement<TComponent>(string[] path, bool includeInactive = false);
    TComponent[] GetElements<TComponent>(bool includeInactive = false);
  }
}
