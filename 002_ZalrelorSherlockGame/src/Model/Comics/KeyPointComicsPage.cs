/*
 * Models a key-point comic page with a number, a non-empty description and a non-empty array of
 * dependency numbers. An image resource and a canShow flag are set after construction. Its parent
 * is an IComics. canShow starts false. Disposal clears the number, the text and the dependencies
 * but leaves imageRes as it was.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Comics
{
	public class KeyPointComicsPage: Model<IComics>, IKeyPointComicsPage, IImageModel
	{
		private ushort _num;
		private string _localizedDesc;
		private ushort[] _dependencies;
		private IResource<ISprite> _imageRes;

		public KeyPointComicsPage(ushort num, [NotNull, NotEmpty] string localizedDesc, 
			[NotNull, NotEmpty] ushort[] dependencies)
		{
			if (string.IsNullOrEmpty(localizedDesc)) throw new ArgumentNullOrEmptyException(nameof(localizedDesc), localizedDesc);
			// At least one dependency is required; an empty array throws the same exception as
			// null.
			if (dependencies == null || dependencies.Length == 0) throw new ArgumentNullOrEmptyException(nameof(dependencies), dependencies);
			_num = num;
			_localizedDesc = localizedDesc;
			_dependencies = dependencies;
		}

		/// <inheritdoc />
		public ushort num => _num;

		/// <inheritdoc />
		public string localizedDesc => _localizedDesc;

		/// <inheritdoc />
		public ushort[] dependencies => _dependencies;

		/// <inheritdoc />
		public IResource<ISprite> imageRes { get => _imageRes; set => _imageRes = value; }

		/// <inheritdoc />
		public bool canShow { get; set; }

		/// <inheritdoc />
		public override string ToString()
		{
			return $"{nameof(KeyPointComicsPage)}{{{nameof(num)}={num}}}";
		}

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			_num = 0;
			_localizedDesc = null;
			_dependencies = Array.Empty<ushort>();
		}
	}
}
