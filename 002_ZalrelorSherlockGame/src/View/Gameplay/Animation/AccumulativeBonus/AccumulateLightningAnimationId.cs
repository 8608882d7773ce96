namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.AccumulativeBonus
{
  /// <summary>
  /// Animation names for the accumulated lightning.
  /// </summary>
  public static class AccumulateLightningAnimationId
  {
    /// <summary>
		/// Анимация активации.
		/// </summary>
		public const string ACTIVATION = "Activation";

    /// <summary>
    /// Анимация появления.
    /// </summary>
    public const string APPEAR = "Appear";
  }
}
