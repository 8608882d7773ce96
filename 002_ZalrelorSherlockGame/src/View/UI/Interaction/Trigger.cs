/*
 * Code-driven trigger: callers register callbacks, and Invoke calls each one with this trigger as
 * the sender, in the same way as ClickableArea but without any UI.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Callback;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Interaction
{
	public class Trigger : Disposable, ITrigger, ITriggerable
	{
		[CanBeNull]
		private InvocationList<TriggerDidExecuteCallback> _callbackList;
		
		/// <summary>
		/// The list is created lazily, so Remove and Invoke do nothing before any callback is
		/// added.
		/// </summary>
		public void AddTriggerCallback(TriggerDidExecuteCallback value)
		{
			if (_callbackList == null)
				_callbackList = new InvocationList<TriggerDidExecuteCallback>();

			_callbackList.Add(value);
		}

		public void RemoveTriggerCallback(TriggerDidExecuteCallback value)
		{
			_callbackList?.Remove(value);
		}

		public void Invoke()
		{
			_callbackList?.Invoke(InvokeClickCallback);
		}

		private void InvokeClickCallback(TriggerDidExecuteCallback triggerDidExecuteCallback)
		{
			triggerDidExecuteCallback(this);
		}

		protected override void DoManagedDispose()
		{
			// Disposing drops the list, after which Invoke does nothing until a callback is added
			// again.
			_callbackList?.Dispose();
			_callbackList = null;
		}
	}
}
