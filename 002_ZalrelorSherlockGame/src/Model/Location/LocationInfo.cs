/*
 * Pairs a location with display text: a required localized time and an optional localized caption.
 * uid is read straight from the wrapped location, and after disposal clears that reference it
 * returns null. ToString writes null for each part that is missing.
 */
using System;

using JetBrains.Annotations;

using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.Model.Location
{
	/// <summary>
	/// Информация о локации.
	/// </summary>
	public class LocationInfo : Model, ILocationInfo
	{
		private ILocation _location;
		private string _localizedTime;
		private string _localizedCaption;
		
		/// <summary>
		/// Возвращает локацию.
		/// </summary>
		public ILocation location { get { return _location; } }

		/// <summary>
		/// Возвращает локализованное время.
		/// </summary>
		public string localizedTime { get { return _localizedTime; } }

		/// <inheritdoc />
		public string uid { get { return _location?.uid; } }

		/// <inheritdoc />
		public string locationCaption { get { return _localizedCaption; } }

		/// <inheritdoc />
		public LocationInfo(
			[NotNull] ILocation location,
			[NotNull] string localizedTime,
			string localizedCaption = null)
		{
			if (location == null)
			{
				throw new ArgumentNullException("location");
			}
			
			// The time string must be non-empty. The caption has no such rule and stays null when
			// it is omitted.
			if (string.IsNullOrEmpty(localizedTime))
			{
				throw new ArgumentNullOrEmptyException("localizedTime", localizedTime);
			}

			_location = location;
			_localizedTime = localizedTime;
			
			if (localizedCaption != null)
			{
				_localizedCaption = localizedCaption;
			}
		}

		/// <inheritdoc />
		public override string ToString()
		{
			return "LocationInfo{"
				+ "location=" + (location?.ToString() ?? "null")
				+ ", localizedTime=" + (localizedTime ?? "null")
				+ ", locationCaption=" + (locationCaption ?? "null")
				+ "}";
		}
		
		
		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			// Once the location is cleared, uid returns null through the null-conditional access
			// instead of throwing.
			_location = null;
			_localizedTime = null;
			_localizedCaption = null;
		}
	}
}
