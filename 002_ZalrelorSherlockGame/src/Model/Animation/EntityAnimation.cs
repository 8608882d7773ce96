/*
 * Holds an entity's animation reference: a uid, a variant and a const flag. All three are set once
 * in the constructor and read through the interface properties.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Animation
{
    /// <inheritdoc cref="IEntityAnimation" />
    public class EntityAnimation : Model, IEntityAnimation
    {
        private string _uid;
        private string _variant;
        private bool _isConst;

        /// <summary>
        /// Both uid and variant may be null. isConst is false when omitted.
        /// </summary>
        public EntityAnimation([CanBeNull] string uid, [CanBeNull] string variant, bool isConst = false)
        {
            _uid = uid;
            _variant = variant;
            _isConst = isConst;
        }

        /// <inheritdoc />
        public string uid => _uid;

        /// <inheritdoc />
        public string variant => _variant;

        /// <inheritdoc />
        public bool isConst => _isConst;

        /// <summary>
        /// Null fields print as the word null. An instance with uid "idle" and no variant prints
        /// EntityAnimation{uid=idle, variant=null, isConst=False}.
        /// </summary>
        public override string ToString()
            => $"{nameof(EntityAnimation)}{{uid={_uid ?? "null"}, variant={_variant ?? "null"}, isConst={_isConst}}}";

        /// <summary>
        /// Resets every field to its default, so after disposal uid and variant read as null and
        /// isConst as false.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _uid = null;
            _variant = null;
            _isConst = false;
        }
    }
}
