using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Prefab
{
  /// <summary>
  /// Prefab error codes.
  /// </summary>
  public static class PrefabErrorCode
  {
    /// <summary>
    /// Unknown error
    /// </summary>
    public const int UNKNOWN = 0;

    /// <summary>
    /// Gets domain for this error codes.
    /// </summary>
    public static readonly string domain = "Zalrelor.Sherlock.Prefab";
  }

  /// <summary>
  /// Provides API for prefab managing
  /// </summary>
  public class PrefabController : Controller, IPrefabController
  {
    /// <summary>
    /// Collaborators are null until Setup runs and again after disposal, so every method here
    /// assumes Setup has completed.
    /// </summary>
    private IResourceController _resourceController;
    private IObjectManager _objectManager;
    private IPathResolver _pathResolver;

    /// <summary>
    /// Used when unknownSectionOverride not set.
    /// </summary>
    protected override LogSection defaultLogSection
    {
      get { return LogSection.Prefab; }
    }

    /// <summary>
    /// Setup this instance.
    /// </summary>
    public void Setup(IResourceController resourceController, IObjectManager objectManager,
      IPathResolver pathResolver)
    {
      // Each dependency is checked before any is stored, so a failed Setup leaves the instance
      // unchanged.
      if (resourceController == null)
      {
        throw new System.ArgumentNullException(nameof(resourceController));
      }

      if (objectManager == null)
      {
        throw new System.ArgumentNullException(nameof(objectManager));
      }

      if (pathResolver == null)
      {
        throw new System.ArgumentNullException(nameof(pathResolver));
      }

      _resourceController = resourceController;
      _objectManager = objectManager;
      _pathResolver = pathResolver;

      // Marks the controller ready only after all three dependencies are assigned.
      this.SetupComplete();
    }

    /// <summary>
    /// Instantiate specified prefab and attach new object to the specified parent transform.
    /// If parentTransform is set then the prefab will be set as a child of the specified parent Transform.
    /// If parentTransform is not set, the prefab will instantiate in the root of Hierarchy.
    /// </summary>
    /// <param name="prefab">The prefab instance that should be instantiated.</param>
    /// <param name="parentTransform">The transform that the new object will be attached to.</param>
    public TComponentType Instantiate<TComponentType>(Object prefab,
        object parentTransform)
      where TComponentType : class
    {
      // Object here is UnityEngine.Object, not System.Object; a null parent places the object at
      // the hierarchy root.
      return _objectManager.Instantiate<TComponentType>(prefab, parentTransform);
    }

    /// <summary>
    /// Instantiate specified prefab and attach new object to the specified parent transform.
    /// If parentTransform is set then the prefab will be set as a child of the specified parent Transform.
    /// If parentTransform is not set, the prefab will instantiate in the root of Hierarchy.
    /// </summary>
    /// <param name="prefabName">Prefab resource path</param>
    /// <param name="parentTransform">The transform that the new object will be attached to.</param>
    public TComponentType Instantiate<TComponentType>(string prefabName,
        object parentTransform)
      where TComponentType : class
    {
      // An empty name is rejected here rather than passed on to the resource lookup.
      if (string.IsNullOrEmpty(prefabName))
      {
        throw new ArgumentNullOrEmptyException(nameof(prefabName), prefabName);
      }

      // Unlike InstantiatePrefab, a null result from the lookup is not rejected here and goes
      // straight to the object manager.
      var prefab = _resourceController.GetPrefab<GameObject>(prefabName);
      return Instantiate<TComponentType>(prefab, parentTransform);
    }

    /// <summary>
    /// Instantiate specified prefab by asset and attach new object to the specified parent transform.
    /// If parentTransform is set then the prefab will be set as a child of the specified parent Transform.
    /// If parentTransform is not set, the prefab will instantiate in the root of Hierarchy.
    /// </summary>
    /// <param name="asset">The asset that should be instantiated.</param>
    /// <param name="parentTransform">The transform that the new object will be attached to.</param>
    public TComponentType Instantiate<TComponentType>(IAsset asset,
        object parentTransform)
      where TComponentType : class
    {
      // The asset is turned into a resource path and then follows the same checks as the string
      // overload.
      return Instantiate<TComponentType>(_pathResolver.GetPath(asset), parentTransform);
    }

    /// <summary>
    /// Unlike Instantiate, this overload requires a parent and throws when it is null.
    /// </summary>
    public IGameObject InstantiatePrefab(string name, object parentTransform)
    {
      if (parentTransform == null) { throw new System.ArgumentNullException(nameof(parentTransform)); }

      // Throws InvalidOperationException when no prefab exists at the path.
      var prefab = GetPrefab<GameObject>(_resourceController, name);

      var go = _objectManager.InstantiatePrefab(prefab, parentTransform);
      // Renaming the instance to the prefab name drops the "(Clone)" suffix Unity normally
      // appends.
      go.GetGameObject().name = prefab.name;

      return go;
    }

    /// <summary>
    /// This overload does no null checks and does not rename the instance.
    /// </summary>
    public IGameObject InstantiatePrefab(GameObject prefab, object parentTransform)
    {
      return _objectManager.InstantiatePrefab(prefab, parentTransform);
    }

    public IGameObject InstantiatePrefab(IAsset asset, object parentTransform)
    {
      return InstantiatePrefab(_pathResolver.GetPath(asset), parentTransform);
    }

    public IGameObject<TComponentType> InstantiatePrefab<TComponentType>(IAsset asset, object parentTransform)
      where TComponentType : class
    {
      // The parent is checked before the path is resolved, so a null parent fails without touching
      // the resource controller.
      if (parentTransform == null) { throw new System.ArgumentNullException(nameof(parentTransform)); }

      var path = _pathResolver.GetPath(asset);

      var prefab = GetPrefab<GameObject>(_resourceController, path);

      return _objectManager.InstantiatePrefab<TComponentType>(prefab, parentTransform);
    }

    protected override void DoManagedDispose()
    {
      _pathResolver = null;
      _objectManager = null;
      _resourceController = null;
    }

    /// <summary>
    /// Takes the resource controller as a parameter, so callers must pass the one stored by Setup.
    /// </summary>
    private TPrefab GetPrefab<TPrefab>(IResourceController resourceController, string prefabPath)
      where TPrefab : Object
    {
      var prefab = resourceController.GetPrefab<TPrefab>(prefabPath);
      // Unity's overloaded equality also treats destroyed objects as null here.
      if (prefab == null)
      {
        throw new System.InvalidOperationException(
           "Failed to instantiate prefab at " + prefabPath);
      }

      return prefab;
    }
  }
}
