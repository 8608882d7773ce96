using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Application;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Application
{
	/// <summary>
	/// Builds the application object from the managers and services it creates.
	/// </summary>
	public interface IApplicationModelFactory : IFactory
	{
		/// <summary>
		/// Создает объект приложения.
		/// </summary>
		[NotNull]
		IApplication CreateApplication([NotNull] IManagers managers, [NotNull] IServices services);

		/// <summary>
		/// Создает объект менеджеров приложения.
		/// </summary>
		[NotNull]
		IManagers CreateManagers();

		/// <summary>
		/// Создает объект сервисов приложения.
		/// </summary>
		[NotNull]
		IServices CreateServices();
	}
}
