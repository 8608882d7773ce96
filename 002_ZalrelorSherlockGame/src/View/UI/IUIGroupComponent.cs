using Zalrelor.Sherlock.Game.Controller.Audio;
using UnityEngine;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.UI
{
		/// <summary>
		/// Элемент пользовательского интерфейса, отображающий группу других элементов интерфейса.
		/// </summary>
		public interface IUIGroupComponent : IDisposableUIComponent
		{
				/// <summary>
				/// Enables or disables input for the whole group.
				/// </summary>
				bool interactable { get; set; }
		}
}
