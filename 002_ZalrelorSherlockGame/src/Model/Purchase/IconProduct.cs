/*
 * Abstract product that adds a settable icon resource to the purchase item kept by the base class;
 * the icon starts as null and nothing here requires it.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Resources;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
	/// <summary>
	/// Продукт с иконкой.
	/// </summary>
	public abstract class IconProduct : Product, IIconProduct
	{
		/// <summary>
		/// Ресурс иконки.
		/// </summary>
		private IResource<ISprite> _iconRes;

		protected IconProduct([NotNull] IPurchaseItem item)
			: base(item)
		{
		}

		public IResource<ISprite> iconRes
		{
			get { return _iconRes; }
			set { _iconRes = value; }
		}
	}
}
