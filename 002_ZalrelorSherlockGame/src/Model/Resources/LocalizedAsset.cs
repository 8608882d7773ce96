/*
 * Asset that carries a Language on top of the base asset data, checked when the asset is built.
 * The language takes part in equality and hashing. For any language other than Ru, it also adds a
 * suffix to the built name through the AddExtraSuffixToName hook, which subclasses may extend.
 */
using System;
using System.Text;
using Zalrelor.Sherlock.Game.Controller.Localization;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
    public class LocalizedAsset : Asset, ILocalizedAsset
    {
        private readonly Language _language;

        public LocalizedAsset(AssetType type, Language language, [NotNull] string name, [NotNull] string ext,
            ushort season = 0, ushort chapter = 0, string characterUid = null)
            : base(type, name, ext, season, chapter, characterUid)
        {
            // An arbitrary integer cast to Language would otherwise pass, so only declared members
            // are accepted.
            if (!Enum.IsDefined(typeof(Language), language))
                throw new ArgumentException("language is not exists in Language.", nameof(language));

            _language = language;
        }

        public Language language
        {
            get { return _language; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The types must match exactly, so a LocalizedAsset never equals a subclass instance
            // even when their shared fields agree.
            if (obj.GetType() != GetType()) return false;
            return Equals((LocalizedAsset)obj);
        }

        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyFieldInGetHashCode
            return (base.GetHashCode() * 397) ^ (int)_language;
            // ReSharper restore NonReadonlyFieldInGetHashCode
        }

        protected override void AddExtraSuffixToName(StringBuilder stringBuilder)
        {
            // Ru is the unsuffixed default; for example, any other language yields the name
            // followed by "_" and the result of GetCode().
            if (language != Language.Ru)
            {
                stringBuilder.Append("_");
                stringBuilder.Append(language.GetCode());
            }
        }

        private bool Equals(LocalizedAsset other)
        {
            return base.Equals(other) && _language == other._language;
        }
    }
}
