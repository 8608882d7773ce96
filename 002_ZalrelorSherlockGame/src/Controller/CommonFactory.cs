/*
 * Hands out data renderer factories for model types, each a new instance built around the object
 * manager given at construction. Disposing this factory drops that manager reference.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View.Component.Data;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller
{
	public class CommonFactory : Factory, ICommonFactory
	{
		private IObjectManager _objectManager;
		
		/// <summary>
		/// A null manager is rejected here, so renderer factories created before disposal receive a
		/// non-null one.
		/// </summary>
		public CommonFactory([NotNull] IObjectManager objectManager)
		{
			if (objectManager == null) throw new ArgumentNullException(nameof(objectManager));
			
			_objectManager = objectManager;
		}

		public IDataRendererFactory<TModel> CreateDataRendererFactory<TModel>() where TModel : class, IModel
		{
			return new DefaultDataRendererFactory<TModel>(_objectManager);
		}

		protected override void DoManagedDispose()
		{
			_objectManager = null;
		}
	}
}
