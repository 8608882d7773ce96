/*
 * Disposable factory that creates a data renderer factory for any reference-type model
 * implementing IModel.
 */
using System;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.Controller
{
	public interface ICommonFactory : IFactory, IDisposable
	{
		IDataRendererFactory<TModel> CreateDataRendererFactory<TModel>()
			where TModel : class, IModel;
	}
}
