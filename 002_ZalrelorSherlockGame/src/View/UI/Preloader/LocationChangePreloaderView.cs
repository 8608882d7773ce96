using System;
using Zalrelor.Sherlock.Game.Component;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Preloader
{
	/// <summary>
	/// Plain preloader shown while the location changes; all behaviour comes from the base class.
	/// </summary>
	public class LocationChangePreloaderView : PreloaderView, ILocationChangePreloaderView
	{
		public override string ToString()
			=> $"{nameof(LocationChangePreloaderView)}{{name={name}}}";
	}
    
    [Serializable]
    public class LocationChangePreloaderViewField : SerializableField<LocationChangePreloaderView, ILocationChangePreloaderView>
    {
    }
}
