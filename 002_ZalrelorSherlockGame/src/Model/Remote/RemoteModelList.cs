/*
 * List model filled from a network result that tracks a load state and notifies subscribers when a
 * load finishes. LoadFinished either copies the result items in through SetFrom, whose DidSetFrom
 * hook marks the state Loaded, or clears the list and marks it LoadFailed. It then wraps the list
 * and the error in a result and invokes each registered callback with it. The callback list is
 * created on the first subscription.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Callback;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Remote
{
	/// <summary>
	/// Коллекция моделей, получаемых из сети.
	/// </summary>
	public class RemoteModelList<TItem> : ModelList<TItem>, IRemoteModelList<TItem>
	{
		[DisposeMode(DisposeModeType.Required)]
		private IInvocationList<DidComplete<IRemoteModel>> _invocationList;
		private IResult<IRemoteModel> _result;

		public RemoteModelLoadState state { get; set; }

		#region Методы IRemoteModel
		public void LoadFinished([NotNull] IResult result)
		{
			if (result == null)
			{
				throw new ArgumentNullException(nameof(result));
			}

			if (result.error == null)
			{
				// Data that is not a sequence of TItem throws before the list is changed.
				var items = result.data as IEnumerable<TItem>;
				if (items == null)
				{
					throw new ArgumentException("Result data is invalid", nameof(result));
				}

				SetFrom(items);
			}
			else
			{
				Clear();
				// The state is set after clearing because DidClear below resets it to None, so
				// assigning it first could be undone.
				state = RemoteModelLoadState.LoadFailed;
			}

			// _result holds the outcome only while callbacks run, because InvokeDelegates reads it
			// from the field rather than taking it as an argument; it is cleared right after.
			_result = new Result<IRemoteModel>(this, result.error);
			_invocationList?.Invoke(InvokeDelegates);
			_result = null;
		}

		public void AddLoadDidComplete([NotNull] DidComplete<IRemoteModel> onLoadComplete)
		{
			if (onLoadComplete == null)
			{
				throw new ArgumentNullException(nameof(onLoadComplete));
			}

			if (_invocationList == null)
			{
				// The list is created lazily, so a list with no subscribers never allocates one.
				_invocationList = new CallbackList<DidComplete<IRemoteModel>>();
			}

			_invocationList.Add(onLoadComplete);
		}

		public void RemoveLoadDidComplete([NotNull] DidComplete<IRemoteModel> onLoadComplete)
		{
			if (onLoadComplete == null)
			{
				throw new ArgumentNullException(nameof(onLoadComplete));
			}

			// Removing a callback before any was added is a no-op.
			_invocationList?.Remove(onLoadComplete);
		}

		#endregion

		public override string ToString()
			=> "RemoteModelList<" + typeof(TItem).Name + ">{count=" + count + ", state=" + state + "}";


		#region Методы Model

		protected override void DidSetFrom()
		{
			base.DidSetFrom();
			state = RemoteModelLoadState.Loaded;
		}

		protected override void DidClear()
		{
			base.DidClear();
			state = RemoteModelLoadState.None;
		}

		protected override void DoManagedDispose()
		{
			state = RemoteModelLoadState.None;

			_invocationList?.Dispose();
			_invocationList = null;

			base.DoManagedDispose();
		}

		#endregion

		#region Вспомогательные методы IResultParent
		private void InvokeDelegates([NotNull] DidComplete<IRemoteModel> didComplete)
		{
			didComplete.Invoke(_result);
		}
		#endregion
	}
}
