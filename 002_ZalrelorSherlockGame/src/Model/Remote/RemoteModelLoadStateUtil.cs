namespace Zalrelor.Sherlock.Game.Model.Remote
{
	/// <summary>
	/// Состояние загрузки модели с сервера.
	/// </summary>
	public static class RemoteModelLoadStateUtil
	{
		/// <summary>
		/// Признак загрузки.
		/// </summary>
		/// <param name="state">Состояние загрузки.</param>
		public static bool IsLoading(this RemoteModelLoadState state) => state == RemoteModelLoadState.Loading;

		/// <summary>
		/// Only Loaded counts. None and LoadFailed both return false.
		/// </summary>
		public static bool IsLoaded(this RemoteModelLoadState state) => state == RemoteModelLoadState.Loaded;
	}
}
