/*
 * Sets the view context's isFieldViewActive flag from view entities with AnimationLocked. It turns
 * on as soon as such an entity is added and off at the first Cleanup that finds none. A lock added
 * and removed within one frame still sets it true, and Cleanup resets it afterwards. Initialize
 * and TearDown subscribe and unsubscribe as a pair.
 */
using System;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Idle
{
  public class FieldViewActiveSystem : SystemBase, IFieldViewActiveSystem
  {
    private ViewContext _viewContext;

    private IGroup<ViewEntity> _affectFieldEntities;

    public FieldViewActiveSystem([NotNull] ViewContext viewContext)
    {
      if (viewContext == null)
        throw new ArgumentNullException(nameof(viewContext));

      _viewContext = viewContext;
      _affectFieldEntities = _viewContext.GetGroup(ViewMatcher.AnimationLocked);
    }

    public void Initialize()
    {
      _affectFieldEntities.OnEntityAdded += OnAffectFieldEntityAdded;
    }

    public void Cleanup()
    {
      if (_affectFieldEntities.count == 0)
      {
        // Нет сущностей, которые блокируют изменение активности поля.
        SetActive(false);
      }
    }

    public void TearDown()
    {
      _affectFieldEntities.OnEntityAdded -= OnAffectFieldEntityAdded;
    }

    private void OnAffectFieldEntityAdded<TEntity>(IGroup<TEntity> group, TEntity entity, int index,
      IComponent component)
      where TEntity : class, IEntity
    {
      SetActive(true);
    }

    private void SetActive(bool active)
    {
      _viewContext.isFieldViewActive = active;
    }
  }
}
