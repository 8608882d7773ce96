using System;
using JetBrains.Annotations;
using UnityEngine.SceneManagement;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
	/// <summary>
	/// Сцена.
	/// </summary>
	public interface ISceneManager
	{
		/// <summary>
		/// Количество загруженных сцен.
		/// </summary>
		int sceneCount { get; }

		/// <summary>
		/// Возвращает имя активной сцены.
		/// </summary>
		string GetActiveSceneName();

		/// <summary>
		/// Ищет первый активный объект типа указанного типа.
		/// </summary>
		TObjectType FindObjectOfType<TObjectType>() where TObjectType : UnityEngine.Object;

		/// <summary>
		/// Выполняет загрузку сцены c именем <paramref name="sceneName"/>
		/// в режиме <paramref name="mode"/>.
		/// </summary>
		IAsyncOperation AsyncLoadScene([NotNull] string sceneName, LoadSceneMode mode);
	}
}
