namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension
{
    /// <summary>
    /// Расширения для Axis2D.
    /// </summary>
    public static class Axis2DExtension
    {
        #region Методы (общедоступные)

        /// <summary>
        /// Возвращает противоположную значению ось.
        /// </summary>
        /// <param name="value">Исходное значение.</param>
        public static Axis2D Opposite(this Axis2D value)
        {
            // Any value other than the two axes, including None, maps to None rather than
            // throwing.
            switch (value)
            {
                case Axis2D.Horizontal:
                    return Axis2D.Vertical;
                case Axis2D.Vertical:
                    return Axis2D.Horizontal;
                default:
                    return Axis2D.None;
            }
        }

        #endregion
    }
}
