/*
 * Declares a UI group that shows a list of models through renderers. It takes a renderer factory
 * and a data provider, both of which may be null, and reports the count and the current provider.
 */
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View.UI;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Component.Data
{
		/// <summary>
		/// Вид с данными.
		/// </summary>
		public interface IDataGroup<TModel> : IUIComponent
				where TModel : class, IModel
		{
				int count { get; }

				[CanBeNull]
				IReadOnlyList<TModel> dataProvider { get; }

				void SetDataRendererFactory([CanBeNull] IDataRendererFactory<TModel> dataRendererFactory);
				void SetDataProvider([CanBeNull] IReadOnlyList<TModel> dataProvider);

				/// <summary>
				/// A renderer is looked up either by a non-null model or by index, and either
				/// lookup may return null.
				/// </summary>
				[CanBeNull]
				IDataRenderer<TModel> GetRenderer([NotNull] TModel model);
				[CanBeNull]
				IDataRenderer<TModel> GetRenderer(int modelIndex);
		}

		/// <summary>
		/// The variant with a contravariant context type adds only SetContext, which accepts null.
		/// </summary>
		public interface IDataGroup<TModel, in TContext> : IDataGroup<TModel>
				where TModel : class, IModel
				where TContext : class, IDataContext
		{
				void SetContext([CanBeNull] TContext context);
		}
}
