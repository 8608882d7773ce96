/*
 * Holds the player's notification flag as a model whose parent is an IPlayer. The setter goes
 * through SetProperty, and disposal resets the flag to false.
 */
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Player.Settings
{
    /// <summary>
    /// Настройки игрока.
    /// </summary>
    public class PlayerSettings : Model<IPlayer>, IPlayerSettings
	{
        #region Поля

        private bool _notifyEnabled;

        #endregion

        /// <summary>
        /// Признак того, что уведомления включены.
        /// </summary>
        public bool notifyEnabled
        {
            get { return _notifyEnabled; }
            set { this.SetProperty(ref _notifyEnabled, value); }
        }

	    public override string ToString() => "PlayerSettings{notifyEnabled=" + notifyEnabled + "}";

	    protected override void DoManagedDispose()
		{
			_notifyEnabled = false;
		}
	}
}
