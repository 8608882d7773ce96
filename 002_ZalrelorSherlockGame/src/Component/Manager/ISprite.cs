/*
 * Exposes a sprite's rectangle, name, non-null texture and mesh arrays (uv, vertices, triangles),
 * and gives access to the underlying Unity sprite.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
	/// <summary>
	/// Спрайт. Обертка над <see cref="UnityEngine.Sprite"/>.
	/// </summary>
	public interface ISprite
	{
		Rect rect { get; }
		string name { get; }

		[NotNull]
		ITexture2D texture { get; }

		Vector2[] uv { get; }
		Vector2[] vertices { get; }
		ushort[] triangles { get; }

		/// <summary>
		/// Tells whether the given non-null sprite uses the same texture as this one.
		/// </summary>
		bool IsTextureSharing([NotNull] ISprite sprite);
		UnityEngine.Sprite GetSprite();
	}
}
