/*
 * Input view contract: a flag for event input and settable handlers for mouse down, up and click.
 * Setup takes a non-null scene view controller.
 */
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Input
{
  public interface IInputView : IView
  {
    bool isEventInputEnabled { get; set; }
    OnMouseButtonActionHandler onMouseDown { get; set; }
    OnMouseButtonActionHandler onMouseUp { get; set; }
    OnMouseButtonActionHandler onMouseClick { get; set; }

    void Setup([NotNull] ISceneViewController sceneViewController);
  }
}
