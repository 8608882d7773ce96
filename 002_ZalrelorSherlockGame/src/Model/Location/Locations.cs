/*
 * Keeps a registry of locations looked up by uid through a linear scan of a list that is created
 * on the first add. Adding a location whose uid is already present succeeds only if it is the same
 * instance. A different object with that uid throws. count is 0 before the first add and after
 * disposal.
 */
using System;
using System.Collections.Generic;

using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.Model.Location
{
	/// <summary>
	/// Хранит список доступных локаций.
	/// </summary>
	public class Locations : Model, ILocations
	{
		private List<ILocation> _list;
		
		/// <inheritdoc />
		public int count { get { return _list?.Count ?? 0; } }
		
		/// <inheritdoc />
		public void AddLocation(ILocation location)
		{
			if (location == null)
			{
				throw new ArgumentNullException("location");
			}

			if (string.IsNullOrEmpty(location.uid))
			{
				throw new ArgumentException("Location uid is null or empty.", "location");
			}

			var oldLocation = GetLocation(location.uid);
			if (oldLocation != null)
			{
				// Interface operands compare by reference. Adding the same location A twice leaves
				// count at 1 rather than throwing.
				if (location != oldLocation)
				{
					throw new ArgumentException("Location with uid <" + location.uid + "> already exist.",
						"location");
				}
			}
			else
			{
				_list = _list ?? new List<ILocation>();
				_list.Add(location);
			}
		}
		
		/// <inheritdoc />
		public ILocation GetLocation(string uid)
		{
			// An empty uid throws here instead of returning null, which is why AddLocation checks
			// the uid before calling this.
			if (string.IsNullOrEmpty(uid))
			{
				throw new ArgumentNullOrEmptyException("uid", uid);
			}
			
			if (_list != null)
			{
				for (int i = 0, len = _list.Count; i < len; i++)
				{
					var location = _list[i];
					// String equality is ordinal and case-sensitive, and the first match in
					// insertion order is returned.
					if (location.uid == uid)
					{
						return location;
					}
				}
			}

			return null;
		}

		/// <inheritdoc />
		public override string ToString()
		{
			return "Locations{"
				+ "count=" + count
				+ "}";
		}
		
		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			_list = null;
		}
	}
}
