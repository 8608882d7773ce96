namespace Zalrelor.Sherlock.Game.Component.Manager
{
	/// <summary>
	/// Текстура. Обертка над <see cref="UnityEngine.Texture2D"/>.
	/// </summary>
	public interface ITexture2D
	{
		/// <summary>
		/// Size in pixels and name of the wrapped texture.
		/// </summary>
		int width { get; }
		int height { get; }
		string name { get; }
	}
}
