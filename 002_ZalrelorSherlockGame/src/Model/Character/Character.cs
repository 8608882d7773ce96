/*
 * Represents a character identified by a uid fixed at construction, with a localized name and a
 * player-character flag that can both change later. Disposal nulls both strings and clears the
 * flag.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Character
{
    public class Character : Model, ICharacter
    {
        private string _uid;

        private string _localizedName;

        private bool _isPlayerCharacter;

        /// <summary>
        /// Both strings must be non-null, but empty ones pass here, although
        /// Characters.AddCharacter rejects a character whose uid is empty.
        /// </summary>
        public Character([NotNull] string uid, [NotNull] string localizedName)
        {
            if (uid == null)
            {
                throw new ArgumentNullException(nameof(uid));
            }

            if (localizedName == null)
            {
                throw new ArgumentNullException(nameof(localizedName));
            }

            _uid = uid;
            _localizedName = localizedName;
        }

        /// <inhertitdoc></inhertitdoc>
        public string uid => _uid;

        /// <inhertitdoc></inhertitdoc>
        public string localizedName
        {
            get => _localizedName;
            set => _localizedName = value;
        }

        /// <inhertitdoc></inhertitdoc>
        public bool isPlayerCharacter
        {
            // Characters.playerCharacter returns the first stored character with this flag set, so
            // if several are flagged the earliest added wins.
            get => _isPlayerCharacter;
            set => _isPlayerCharacter = value;
        }

        /// <inhertitdoc></inhertitdoc>
        public override string ToString()
        {
            return $"Character{{uid={(uid ?? "null")}, localizedName={(localizedName ?? "null")}, isPlayerCharacter={isPlayerCharacter}}}";
        }

        protected override void DoManagedDispose()
        {
            _uid = null!;
            _localizedName = null!;
            _isPlayerCharacter = false;
        }
    }
}
