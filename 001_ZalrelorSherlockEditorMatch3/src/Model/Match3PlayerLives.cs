/*
 * Stands in for the player's lives in the editor. The count is fixed at 999 and ignores writes,
 * there is no unlimited mode and no restore timers, and nothing here raises LivesRestored. Every
 * timer, update and restore method throws NotImplementedException.
 */
using System;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.Model.Timer;

namespace Zalrelor.Sherlock.Editor.Match3.Model
{
    /// <summary>
    /// Жизни игрока.
    /// </summary>
    public class Match3PlayerLives : Game.Model.Model, IPlayerLives
    {
        public event RestoreLivesCallback LivesRestored;

        public int count
        {
            get => 999;
            // Writes are discarded, so spending a life never lowers the reported 999.
            set { }
        }

        public bool isUnlimited => false;

        public bool isRestoring => false;

        /// <summary>
        /// Both timers are null, so callers must check for null before reading them.
        /// </summary>
        public ITimer restoreTimer => null;

        public ITimer unlimitedTimer => null;

        public void SetRestoreTime(DateTime dateTime)
            => throw new NotImplementedException("Level editor doesn't need this functionality");

        public void SetUnlimitedTime(DateTime dateTime)
            => throw new NotImplementedException("Level editor doesn't need this functionality");

        public void Update(LivesData data)
            => throw new NotImplementedException("Level editor doesn't need this functionality");

        /// <summary>
        /// Disposing this model through the base disposal path reaches this method and raises
        /// NotImplementedException.
        /// </summary>
        protected override void DoManagedDispose()
            => throw new NotImplementedException("Level editor doesn't need this functionality");

        public void StartRestore()
            => throw new NotImplementedException("Level editor doesn't need this functionality");

        public override string ToString()
        {
            return nameof(Match3PlayerLives);
        }
    }
}
