/*
 * Exposes game-wide settings as a read-only model over an OptionsData snapshot. Every property
 * reads the current snapshot at call time. While no snapshot is held, each falls back to zero, an
 * empty string or an empty array, so values are defined both before the first Update and after
 * disposal. Update swaps in a new snapshot and rebuilds the community models from its community
 * records, so all forwarded values change together, and Update itself raises no property-change
 * notification. Disposal drops the snapshot and the community array.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Model.Community;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Model.Options
{
    /// <inheritdoc cref="IOptions" />
    public class Options : Model, IOptions
    {
        /// <summary>
        /// Current settings snapshot; null until Update is called and again after disposal, which
        /// is the case the null-conditional fallbacks in the forwarding properties cover.
        /// </summary>
        private OptionsData _data;
        /// <summary>
        /// Community models built from the snapshot's records. It starts as an empty array so
        /// communities is non-null before Update, but it becomes null once the model is disposed.
        /// </summary>
        private ICommunity[] _communities = new ICommunity[0];
        
        /// <inheritdoc />
        public int startCash => _data?.startCash ?? 0;

        /// <inheritdoc />
        public int livesMax => _data?.livesMax ?? 0;

        /// <inheritdoc />
        public int lifeTimeRestoreSeconds => _data?.lifeTimeRestoreSeconds ?? 0;
        
        /// <inheritdoc />
        public int maxLevel => _data?.maxLevel ?? 0;

        /// <inheritdoc />
        public int coinsPerLevel => _data?.coinsPerLevel ?? 0;
        
        /// <inheritdoc />
        public ushort nextChapterStars => _data?.nextChapterStars ?? 0;
        
        /// <inheritdoc />
        public int coinsLevelDifficultyMultiplier => _data?.coinsLevelDifficultyMultiplier ?? 0;

        /// <inheritdoc />
        public int starsLevelDifficultyMultiplier => _data?.starsLevelDifficultyMultiplier ?? 0;

        /// <inheritdoc />
        public int bonusCoinsActivationBomb => _data?.bonusCoinsActivationBomb ?? 0;

        /// <inheritdoc />
        public int bonusCoinsActivationLine => _data?.bonusCoinsActivationLine ?? 0;

        /// <inheritdoc />
        public int bonusCoinsActivationRainbow
            => _data?.bonusCoinsActivationRainbow ?? 0;

        /// <inheritdoc />
        public int bonusCoinsActivationDynamite
            => _data?.bonusCoinsActivationDynamite ?? 0;

        /// <inheritdoc />
        public int seasonsCount => _data?.seasonsCount ?? 0;

        /// <inheritdoc />
        public int[] lastSeasonChapterNum => _data?.lastSeasonChapterNum ?? new int[0];

        /// <inheritdoc />
        public int passiveBoosterMovesCount => _data?.passiveBoosterMovesCount ?? 0;

        /// <inheritdoc />
        public int passiveBoosterBombsCount => _data?.passiveBoosterBombsCount ?? 0;
        
        /// <inheritdoc />
        public int accumulativeBonusMovesCount => _data?.accumulativeBonusMovesCount ?? 0;

        /// <inheritdoc />
        public int hintDelayMilliseconds => _data?.hintDelayMilliseconds ?? 0;
        
        /// <inheritdoc />
        public string supportUrl => _data?.supportUrl ?? string.Empty;

        /// <inheritdoc />
        public string applicationUrl => _data == null ? string.Empty : _data.applicationAndroidUrl;

        /// <inheritdoc />
        public ICommunity[] communities => _communities;

        /// <inheritdoc />
        public string assetsBaseUrl => _data?.assetsBaseUrl ?? string.Empty;

        /// <inheritdoc />
        public int delaySecondsForUpdateFirstReturningNotifies
            => _data?.delaySecondsForUpdateFirstReturningNotifies ?? 0;

        /// <inheritdoc />
        public int delaySecondsForUpdateCommonReturningNotifies
            => _data?.delaySecondsForUpdateCommonReturningNotifies ?? 0;

        /// <inheritdoc />
        public int[] firstReturningNotifyTimeHours => _data?.firstReturningNotifyTimeHours ?? new int[0];

        /// <inheritdoc />
        public int[] commonReturningNotifyTimeDays => _data?.commonReturningNotifyTimeDays ?? new int[0];
        
        public override string ToString()
        {
            // Log string covering the economy, season, booster, hint, URL and community settings
            // but not the bonus-coin or returning-notify values; arrays go through
            // GetStringRepresentation.
            return $"{nameof(Options)}{{" +
                   $"startCash={startCash}" +
                   $"livesMax={livesMax}" +
                   $"lifeTimeRestoreSeconds={lifeTimeRestoreSeconds}" +
                   $"maxLevel={maxLevel}" +
                   $"coinsPerLevel={coinsPerLevel}" +
                   $"nextChapterStars={nextChapterStars}" +
                   $"coinsLevelDifficultyMultiplier={coinsLevelDifficultyMultiplier}" +
                   $"starsLevelDifficultyMultiplier={starsLevelDifficultyMultiplier}" +
                   $"seasonsCount={seasonsCount}" +
                   $"lastSeasonChapterNum={lastSeasonChapterNum.GetStringRepresentation()}" +
                   $"passiveBoosterMovesCount={passiveBoosterMovesCount}" +
                   $"passiveBoosterBombsCount={passiveBoosterBombsCount}" +
                   $"accumulativeBonusMovesCount={accumulativeBonusMovesCount}" +
                   $"hintDelayMilliseconds={hintDelayMilliseconds}" +
                   $"supportUrl={supportUrl}" +
                   $"applicationUrl={applicationUrl}" +
                   $"communities={communities.GetStringRepresentation()}" +
                   $"assetsBaseUrl={assetsBaseUrl}" +
                   $"}}";
        }


        /// <summary>
        /// Replaces the settings snapshot and rebuilds the community list. data must be non-null,
        /// because its communities array is read right after the assignment; a null communities
        /// array there yields an empty list rather than null.
        /// </summary>
        public void Update(OptionsData data)
        {
            _data = data;

            var communities = _data.communities;
            var count = communities == null ? 0 : communities.Length;
            // A fresh array is allocated on each call, so a caller still holding the previous
            // communities array keeps the old models.
            _communities = new Game.Model.Community.ICommunity[count];

            if (communities != null)
            {
                for (var i = 0; i < count; i++)
                {
                    var community = communities[i];

                    // Each record's id, localized title, localized description and url are passed
                    // into a new Community model at the same index, so the result keeps the source
                    // order and length.
                    var input = new Community.Community(community.communityId,
                        community.localizedTitle,
                        community.localizedDesc,
                        community.url);

                    _communities[i] = input;
                }
            }
        }

        /// <summary>
        /// After disposal the forwarding properties fall back to their defaults, while communities
        /// returns null instead of the initial empty array.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _data = null;
            _communities = null;
        }
    }
}
