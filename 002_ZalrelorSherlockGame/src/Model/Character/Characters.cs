/*
 * Keeps characters looked up by uid, in a list created on the first add and dropped on disposal.
 * AddCharacter validates each character before storing it, and GetCharacter searches the list in
 * order by exact uid; sherlock and swifty are fixed-uid lookups through it, and playerCharacter
 * scans for the first character flagged as the player's. Every lookup returns null before anything
 * is added or after disposal.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Character
{
    public class Characters : Model, ICharacters
    {
        /// <summary>
        /// Null until the first AddCharacter and again after disposal; count reports 0 in both
        /// cases.
        /// </summary>
        private List<ICharacter>? _characters;

        /// <inhertitdoc></inhertitdoc>
        public ICharacter? sherlock => GetCharacter("Sherlock");

        /// <inhertitdoc></inhertitdoc>
        public ICharacter? swifty => GetCharacter("Swifty");

        /// <inhertitdoc></inhertitdoc>
        public ICharacter? playerCharacter => FindPlayerCharacter();

        /// <inhertitdoc></inhertitdoc>
        public int count => _characters?.Count ?? 0;

        /// <inhertitdoc></inhertitdoc>
        public void AddCharacter(ICharacter character)
        {
            if (character == null!)
            {
                throw new ArgumentNullException(nameof(character));
            }

            if (string.IsNullOrEmpty(character.uid))
            {
                throw new ArgumentException(
                    $"{nameof(Character)} uid is null or empty", 
                    nameof(character));
            }

            // Adding the same instance again is a no-op, while a different instance with a uid
            // already present throws, so uids stay unique within the list.
            var existedCharacter = GetCharacter(character.uid);
            if (existedCharacter != null)
            {
                // ICharacter operands compare by reference, so a separate object with the same uid
                // is rejected even if its other fields match.
                if (existedCharacter != character)
                {
                    throw new ArgumentException(
                        $"{nameof(Character)} with uid <" +
                        character.uid +
                        "> already exist",
                        nameof(character));
                }

                return;
            }

            if (_characters == null)
            {
                _characters = new List<ICharacter>();
            }

            _characters.Add(character);
        }
        
        /// <inhertitdoc></inhertitdoc>
        public ICharacter? GetCharacter(string uid)
        {
            // An empty uid throws rather than returning null, so callers must check the uid before
            // looking up.
            if (string.IsNullOrEmpty(uid))
            {
                throw new ArgumentNullOrEmptyException(nameof(uid), uid);
            }

            if (_characters == null)
            {
                return null;
            }

            for (int i = 0, len = _characters.Count; i < len; i++)
            {
                var character = _characters[i];
                // String equality here is ordinal and case-sensitive, so "sherlock" does not find
                // "Sherlock".
                if (character.uid == uid)
                {
                    return character;
                }
            }

            return null;
        }

        /// <inhertitdoc></inhertitdoc>
        public override string ToString()
        {
            return
                $"Characters{{sherlock={sherlock?.ToString() ?? "null"}, swifty={swifty?.ToString() ?? "null"}, count={count}}}";
        }

        protected override void DoManagedDispose()
        {
            _characters = null;
        }

        private ICharacter? FindPlayerCharacter()
        {
            if (_characters == null)
            {
                return null;
            }
            
            for (int i = 0, len = _characters.Count; i < len; i++)
            {
                var character = _characters[i];
                
                // The first match in insertion order wins; characters flagged later are ignored.
                if (character.isPlayerCharacter)
                {
                    return character;
                }
            }

            return null;
        }
    }
}
