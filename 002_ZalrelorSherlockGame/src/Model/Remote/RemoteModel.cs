/*
 * Tracks the load state of data fetched elsewhere and notifies subscribers when a load ends. A
 * loader calls LoadFinished with a result. The base class chooses success or failure from
 * result.error and validates the data. It then sets state and lets the subclass store or clear the
 * payload through OnLoadSucceed or OnLoadFailed. Finally it hands a result wrapping this model to
 * the registered DidComplete callbacks. RemoteModel<TData> keeps the payload typed as TData.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Callback;
using Zalrelor.UnityCoreLib.Core.Result;

namespace Zalrelor.Sherlock.Game.Model.Remote
{
  public abstract class RemoteModel : Model, IRemoteModel
  {
    /// <summary>
    /// Created on the first AddLoadDidComplete, so it stays null for a model nobody subscribed to;
    /// disposed and dropped in DoManagedDispose.
    /// </summary>
    [DisposeMode(DisposeModeType.Required)]
    private IInvocationList<DidComplete<IRemoteModel>> _invocationList;
    /// <summary>
    /// Set only while LoadFinished notifies subscribers, so InvokeDelegates can pass it on; null at
    /// any other time.
    /// </summary>
    private IResult<IRemoteModel> _result;

    public RemoteModelLoadState state { get; set; }

    protected abstract void OnLoadSucceed([NotNull] IResult result);
    protected abstract void OnLoadFailed([NotNull] IResult result);

    public void LoadFinished(IResult result)
    {
      if (result == null)
        throw new ArgumentNullException("result");

      // A null error counts as success. Invalid data throws here, before state changes and before
      // any callback runs.
      if (result.error == null)
      {
        if (!isResultValid(result))
          throw new ArgumentException("Result data is invalid", "result");

        state = RemoteModelLoadState.Loaded;

        OnLoadSucceed(result);
      }
      else
      {
        state = RemoteModelLoadState.LoadFailed;

        OnLoadFailed(result);
      }

      // Callbacks receive this model plus the original error, not the raw result, so they read
      // typed data from the model.
      _result = new Result<IRemoteModel>(this, result.error);

      if (_invocationList != null)
        _invocationList.Invoke(InvokeDelegates);

      // Cleared right after notification so the model does not keep the result alive.
      _result = null;
    }

    public void AddLoadDidComplete(DidComplete<IRemoteModel> onLoadComplete)
    {
      if (onLoadComplete == null)
        throw new ArgumentNullException("onLoadComplete");

      if (_invocationList == null)
        _invocationList = new CallbackList<DidComplete<IRemoteModel>>();

      _invocationList.Add(onLoadComplete);
    }

    public void RemoveLoadDidComplete(DidComplete<IRemoteModel> onLoadComplete)
    {
      if (onLoadComplete == null)
        throw new ArgumentNullException("onLoadComplete");

      // Removing before anything was added is a no-op.
      if (_invocationList != null)
        _invocationList.Remove(onLoadComplete);
    }

    protected virtual bool isResultValid([NotNull] IResult result)
    {
      // Default rule: a successful load must carry non-null data.
      return result.data != null;
    }

    protected override void DoManagedDispose()
    {
      state = RemoteModelLoadState.None;

      if (_invocationList != null)
        _invocationList.Dispose();
      _invocationList = null;

      _result = null;
    }

    private void InvokeDelegates(DidComplete<IRemoteModel> didComplete)
    {
      // Reads the shared _result, so it only has meaning during the notification inside
      // LoadFinished.
      didComplete(_result);
    }
  }

  public class RemoteModel<TData> : RemoteModel, IRemoteModel<TData> where TData : class
  {
    protected TData _data;

    public TData data => _data;

    public override string ToString()
    {
      return "RemoteModel<" + typeof(TData).Name + ">{state=" + state
          + ", data=" + (data?.ToString() ?? "null")
          + "}";
    }

    protected override bool isResultValid(IResult result)
    {
      // Also requires the data to be a TData, which the cast in OnLoadSucceed relies on. For
      // example, if TData is string and result.data holds an object of another type, LoadFinished
      // throws ArgumentException.
      return base.isResultValid(result) && result.data is TData;
    }

    protected override void OnLoadSucceed(IResult result)
    {
      _data = (TData)result.data;
    }

    protected override void OnLoadFailed(IResult result)
    {
      // A failed load drops any payload kept from an earlier successful load.
      _data = default(TData);
    }

    protected override void DoManagedDispose()
    {
      // The typed payload is cleared first, then the base resets state, callbacks and result.
      _data = default(TData);
      base.DoManagedDispose();
    }
  }
}
