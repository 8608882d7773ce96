/*
 * Serializable value copy of a Unity Rect as four floats, with conversion both ways and
 * field-by-field equality and hashing.
 */
using System;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Model.Data
{
	[Serializable]
	public struct RectData : IData
	{
		public float x;
		public float y;
		
		public float width;
		public float height;

		public RectData(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public RectData(Rect rect)
		{
			x = rect.x;
			y = rect.y;
			width = rect.width;
			height = rect.height;
		}

		public Rect ToRect() => new Rect(x, y, width, height);
		
		/// <inheritdoc />
		public bool Equals(RectData other)
		{
			// float.Equals is used rather than ==, so two NaN fields compare equal here.
			return x.Equals(other.x) && y.Equals(other.y) && width.Equals(other.width) && height.Equals(other.height);
		}

		/// <inheritdoc />
		public override string ToString()
		{
			return $"{nameof(RectData)}{{{nameof(x)}={x},{nameof(y)}={y},{nameof(width)}={width},{nameof(height)}={height}}}";
		}

		/// <inheritdoc />
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			// Only a boxed RectData can be equal; a Rect with the same four values returns false.
			return obj is RectData && Equals((RectData) obj);
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// The multiply-and-xor mix can overflow int; unchecked lets it wrap instead of
			// throwing in a checked build.
			unchecked
			{
				var hashCode = x.GetHashCode();
				hashCode = (hashCode * 397) ^ y.GetHashCode();
				hashCode = (hashCode * 397) ^ width.GetHashCode();
				hashCode = (hashCode * 397) ^ height.GetHashCode();
				return hashCode;
			}
		}
	}
}
