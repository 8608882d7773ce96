/*
 * Tells the level-complete window that bonus activation has finished once a finished-game intent
 * appears that is neither processed nor UI-locked. The window is taken from the LevelCompleteView
 * that the level-complete popup system stores on the view context. Marking the intent processed
 * removes it from the trigger group, so the call happens once per intent.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Finish
{
  public class ShowBonusActivationCompletedSystem :
    Entitas.ReactiveSystem<StateEntity>, IShowBonusActivationCompletedSystem
  {
    private ViewContext _viewContext;

    public ShowBonusActivationCompletedSystem(
      [NotNull] StateContext stateContext, [NotNull] ViewContext viewContext)
      : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext)))
    {
      if (stateContext == null)
        throw new ArgumentNullException(nameof(stateContext));
      if (viewContext == null)
        throw new ArgumentNullException(nameof(viewContext));

      _viewContext = viewContext;
    }

    public void TearDown()
    {
    }

    /// <summary>
    /// The collector fires only when an entity enters the filtered group: it has
    /// FinishedGameStateIntent and has neither IntentProcessed nor UILevelCompletionLock.
    /// </summary>
    protected override Entitas.ICollector<StateEntity> GetTrigger(Entitas.IContext<StateEntity> context) =>
      new Entitas.Collector<StateEntity>(GetGroup(context, StateMatcher.FinishedGameStateIntent), GroupEvent.Added);

    protected override bool Filter(StateEntity entity) =>
      !entity.isUILevelCompletionLock && !entity.isIntentProcessed && entity.isFinishedGameStateIntent;

    protected override void Execute(List<StateEntity> entities)
    {
      // Expects the batch to hold exactly one intent entity.
      var entity = entities.SingleEntity();

      if (entity.isFinishedGameStateIntent && !entity.isUILevelCompletionLock)
      {
        IShowLevelCompleteWindowTask showLevelCompleteWindow =
          _viewContext.hasLevelCompleteView ? _viewContext.levelCompleteView.value : null;

        if (showLevelCompleteWindow != null)
        {
          showLevelCompleteWindow.BonusActivationCompleted();
          entity.isIntentProcessed = true;
        }
        else
        {
          ULog.Error("Attempt to change level completed window, but the task not found!");
        }
      }
    }

    private IGroup<StateEntity> GetGroup(IContext<StateEntity> context, IMatcher<StateEntity> matcher) =>
      context.GetGroup(
        StateMatcher.AllOf(matcher).NoneOf(StateMatcher.IntentProcessed, StateMatcher.UILevelCompletionLock));
  }
}
