/*
 * Scene view contract. It gives access to the iso world and the location camera, finds views and
 * entity behaviours by name, lists views by type, collects persistent entities and registers added
 * views.
 */
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.SceneSave;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Scene
{
  public interface ISceneView : IView
  {
    void Setup();

    IIsoWorld world { get; }
    ILocationCamera locationCamera { get; }

    /// <summary>
    /// GetView and GetEntityBehaviour may return null, while GetViews is marked not null.
    /// </summary>
    [CanBeNull]
    TView GetView<TView>(string viewName) where TView : class, IView;
    [NotNull]
    IList<TUIView> GetViews<TUIView>() where TUIView : class, IView;

    [CanBeNull]
    TEntityBehaviour GetEntityBehaviour<TEntityBehaviour>(string behaviourName)
      where TEntityBehaviour : class, IEntityBehaviour;

    IList<IPersistentEntity> GetPersistentEntities();

    void ViewAdded<TView>([NotNull] TView view) where TView : class, IView;
  }
}
