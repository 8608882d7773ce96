/*
 * Models an origin comic page: its balloons, an image resource set after construction and a
 * canShow flag that starts true. The constructor makes the page the parent of every balloon.
 * Disposal replaces the balloons with an empty array and drops the image.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Comics
{
	public class OriginComicsPage: Model<IComics>, IOriginComicsPage, IImageModel
	{
		[DisposeMode(DisposeModeType.Empty)]
		private IComicsBalloon[] _balloons;
		private IResource<ISprite> _imageRes;

		public OriginComicsPage([NotNull] IComicsBalloon[] balloons)
		{
			if (balloons == null) throw new ArgumentNullException(nameof(balloons));
			// The array is stored by reference, not copied, so later changes to the caller's array
			// show through balloons.
			for (int i = 0, count = balloons.Length; i < count; i++) balloons[i].parent = this;
			_balloons = balloons;
		}

		/// <inheritdoc />
		public IComicsBalloon[] balloons => _balloons;

		/// <inheritdoc />
		public IResource<ISprite> imageRes { get => _imageRes; set => _imageRes = value; }

		/// <inheritdoc />
		public bool canShow { get; set; } = true;

		/// <inheritdoc />
		public override string ToString()
		{
			return $"{nameof(OriginComicsPage)}{{{nameof(balloons)}={balloons.GetStringRepresentation()}}}";
		}

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			_balloons = Array.Empty<IComicsBalloon>();
			_imageRes = null;
		}
	}
}
