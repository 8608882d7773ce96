/*
 * Forwards animation task requests (delay, play, set-end) to a task factory supplied in Setup,
 * alongside a scene view controller and three more animation factories. Setup null-checks each
 * argument before assigning any of them, so a rejected call leaves every field untouched, and only
 * then calls SetupComplete. The UI animation factory is exposed read-only for other code to use.
 * On managed dispose the four factories are disposed and cleared, while the scene view controller
 * reference is only dropped.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;

namespace Zalrelor.Sherlock.Game.Controller.Animation {
  public class AnimationController : Controller, IAnimationController {
    private const LogSection LOG_SECTION = LogSection.Animation;
    
    private ISceneViewController _sceneViewController;
    
    [Support.Attribute.DisposeMode(Support.Attribute.DisposeModeType.Required)]
    private IAnimationTaskFactory _taskFactory;
    [Support.Attribute.DisposeMode(Support.Attribute.DisposeModeType.Required)]
    private IAnimationModelFactory _animationModelFactory;
    [Support.Attribute.DisposeMode(Support.Attribute.DisposeModeType.Required)]
    private IAnimationFactory _animationFactory;
    [Support.Attribute.DisposeMode(Support.Attribute.DisposeModeType.Required)]
    private IUIAnimationFactory _uiAnimationFactory;

    protected override LogSection defaultLogSection => LOG_SECTION;
    
    /// <summary>
    /// Returns null before Setup has run and after dispose, since both leave the field unset.
    /// </summary>
    public IUIAnimationFactory currentUIAnimationFactory => _uiAnimationFactory;

    /// <summary>
    /// Must run before any Create method: those dereference _taskFactory directly, so an earlier
    /// call throws NullReferenceException.
    /// </summary>
    public void Setup(
        ISceneViewController sceneViewController,
        IAnimationTaskFactory taskFactory,
        IAnimationModelFactory animationModelFactory,
        IAnimationFactory animationFactory,
        IUIAnimationFactory uiAnimationFactory) {
      if (sceneViewController == null) {
        throw new ArgumentNullException(nameof(sceneViewController));
      }
      
      if (taskFactory == null) {
        throw new ArgumentNullException(nameof(taskFactory));
      }
      
      if (animationModelFactory == null) {
        throw new ArgumentNullException(nameof(animationModelFactory));
      }
      
      if (animationFactory == null) {
        throw new ArgumentNullException(nameof(animationFactory));
      }
      
      if (uiAnimationFactory == null) {
        throw new ArgumentNullException(nameof(uiAnimationFactory));
      }

      _taskFactory = taskFactory;
      _sceneViewController = sceneViewController;
      _animationModelFactory = animationModelFactory;
      _animationFactory = animationFactory;
      _uiAnimationFactory = uiAnimationFactory;
      
      SetupComplete();
    }
    
    public Zalrelor.UnityCoreLib.Task.ITask<object> CreateDelayTask(float delaySeconds) {
      return _taskFactory.CreateDelayTask(delaySeconds);
    }

    /// <summary>
    /// The defaults (null uid, -1 seconds) are passed through unchanged; how they are read is up to
    /// the task factory.
    /// </summary>
    public Zalrelor.UnityCoreLib.Task.ITask<object> CreatePlayTask(string entityName, string animationUid = null, int maxDurationSeconds = -1) {
      return _taskFactory.CreatePlayTask(entityName, animationUid, maxDurationSeconds);
    }
    
    public Zalrelor.UnityCoreLib.Task.ITask<object> CreateSetEndTask(string entityName, string animationUid = null) {
      return _taskFactory.CreateSetEndTask(entityName, animationUid);
    }

    /// <summary>
    /// The null-conditional calls let dispose run even when Setup never completed.
    /// </summary>
    protected override void DoManagedDispose() {
      _animationModelFactory?.Dispose();
      _animationModelFactory = null;
      
      _animationFactory?.Dispose();
      _animationFactory = null;
      
      _uiAnimationFactory?.Dispose();
      _uiAnimationFactory = null;
      
      _taskFactory?.Dispose();
      _taskFactory = null;
      
      // The scene view controller is not disposed here, only released.
      _sceneViewController = null;
    }
  }
}
