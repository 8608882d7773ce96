namespace Zalrelor.Sherlock.Game.View.UI.Animation.Panel
{
  /// <summary>
  /// Идентификаторы анимации панели настроек.
  /// </summary>
  public static class SettingsPanelAnimationId
  {
    /// <summary>
    /// Появление кнопки панели.
    /// </summary>
    public const string BUTTON_APPEAR = "ButtonAppear";

    /// <summary>
    /// Исчезновение кнопки панели.
    /// </summary>
    public const string BUTTON_DISAPPEAR = "ButtonDisappear";

    /// <summary>
    /// Открытие кнопки панели.
    /// </summary>
    public const string SETTINGS_BUTTON_OPEN = "SettingsButtonOpen";

    /// <summary>
    /// Закрытие кнопки панели.
    /// </summary>
    public const string SETTINGS_BUTTON_CLOSE = "SettingsButtonClose";
  }
}
