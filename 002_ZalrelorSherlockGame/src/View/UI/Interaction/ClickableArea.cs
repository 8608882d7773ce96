/*
 * Invisible clickable region: a Graphic that draws no geometry. On each pointer click it plays a
 * click sound and calls its registered trigger callbacks, passing itself as the sender.
 */
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.View.UI.Sound;
using Zalrelor.UnityCoreLib.Core.Callback;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Interaction
{
	public class ClickableArea : Graphic, IClickableArea
	{
		[SerializeField]
		private SoundEffect _clickSound = SoundEffect.ButtonClick;

		[CanBeNull]
		private InvocationList<TriggerDidExecuteCallback> _callbackList;

		[CanBeNull]
		private IUISounds _sounds;

		/// <summary>
		/// The callback list is created on the first add, so an area with no listeners holds no
		/// list.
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

		/// <summary>
		/// The sound plays before the callbacks run; with no callbacks registered, only the sound
		/// happens.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if (_clickSound != SoundEffect.None)
			{
				PlaySound(_clickSound);
			}

			_callbackList?.Invoke(InvokeClickCallback);
		}

		public override string ToString()
		{
			return $"{nameof(ClickableArea)}{{name={name}}}";
		}

		public void Dispose()
		{
			if (_callbackList != null)
			{
				_callbackList.Dispose();
				_callbackList = null;
			}

			_sounds = null;
		}

		[ExcludeFromCodeCoverage]
		protected override void OnPopulateMesh(VertexHelper vh)
		{
			// Clearing the mesh keeps the Graphic invisible while it still takes part in raycasts.
			vh.Clear();
		}

		private void InvokeClickCallback(TriggerDidExecuteCallback triggerDidExecuteCallback)
		{
			triggerDidExecuteCallback(this);
		}

		private void PlaySound(SoundEffect effect)
		{
			// Looks up IUISounds in the parents on first need and caches it. When none is found
			// the cache stays null, so the search and the error log repeat on every click.
			var sounds = _sounds ?? (_sounds = GetComponentInParent<IUISounds>());
			if (sounds != null)
			{
				sounds.Play(effect);
			}
			else
			{
				ULog.Error($"{this}: Can't play sound <{effect}> - {nameof(IUISounds)}" +
				           $" are not found.");
			}
		}
	}
}
