namespace Zalrelor.Sherlock.Game.Model.Purchase
{
    /// <summary>
    /// Продукт с иконкой.
    /// </summary>
    public interface IIconProduct : IProduct, IIconModel
    {
    }
}
