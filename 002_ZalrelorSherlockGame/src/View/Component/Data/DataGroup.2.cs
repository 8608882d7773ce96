/*
 * Adds a shared context to DataGroup. SetContext stores it and passes it to every renderer, active
 * or pooled, that accepts a context. SetupRenderer hands it to each renderer created later, so
 * renderers made before and after the call both receive it.
 */
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View.UI;

namespace Zalrelor.Sherlock.Game.View.Component.Data
{
    public class DataGroup<TModel, TContext>
        : DataGroup<TModel>, IDataGroup<TModel, TContext>
        where TModel : class, IModel
        where TContext : class, IDataContext
    {
        private TContext _context;

        public void SetContext(TContext context)
        {
            this._context = context;
            var rnds = this.GetRenderers();
            for (int i = 0, len = rnds.Count; i < len; i++)
            {
                (rnds[i] as IDataRenderer<TModel, TContext>)?.SetContext(this._context);
            }
        }

        protected override void SetupRenderer(IDataRenderer<TModel> rnd)
        {
            base.SetupRenderer(rnd);
            (rnd as IDataRenderer<TModel, TContext>)?.SetContext(this._context);
        }
    }
}
