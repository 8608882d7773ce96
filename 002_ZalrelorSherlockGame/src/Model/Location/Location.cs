/*
 * Describes a city by a uid and a list of scene names, both checked in the constructor. On
 * disposal the fields are reset to an empty string and an empty array rather than null, so uid and
 * scenes stay non-null and ToString keeps working afterwards.
 */
using JetBrains.Annotations;

using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.Model.Location
{
	/// <summary>
	/// Описание города, в котором происходит расследоване.
	/// </summary>
	public class Location : Model, ILocation
	{
		[DisposeMode(DisposeModeType.Empty)]
		private string _uid;

		[DisposeMode(DisposeModeType.Empty)]
		private string[] _scenes;
		
		/// <inheritdoc />
		public Location([NotNull] string uid, [NotNull] string[] scenes)
		{
			if (string.IsNullOrEmpty(uid))
			{
				throw new ArgumentNullOrEmptyException("uid", uid);
			}

			// An empty scene array is rejected just like null, so a constructed location has at
			// least one scene.
			if (scenes == null || scenes.Length == 0)
			{
				throw new ArgumentNullOrEmptyException("scenes", scenes);
			}

			_uid = uid;
			_scenes = scenes;
		}

		/// <inheritdoc />
		public string uid { get { return _uid; } }

		/// <inheritdoc />
		public string[] scenes { get { return _scenes; } }

		/// <inheritdoc />
		public override string ToString()
		{
			return "Location{"
				+ "uid=" + uid
				+ ", scenes=[" + string.Join(", ", scenes) + "]"
				+ "}";
		}

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			_uid = string.Empty;
			_scenes = new string[0];
		}
	}
}
