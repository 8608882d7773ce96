/*
 * Advances the investigation to the next chapter, or to the first chapter of the next season, and
 * charges stars for every move except one from chapter 0. Setup stores the options, DoAddLoad
 * registers the player and investigation loads, and DoExecuteMethod works out the cost and the
 * target chapter from the options. On success it queues removal of the active missions and the
 * investigation log, then a save of a new investigation record holding the new season and chapter.
 * When stars were charged, it also queues a save of the player's stars, then completes with the
 * new season and chapter.
 */
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Model.Response.Game;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game {
    public class SQLiteNextChapterTask : SQLiteInvestigationServiceMethodTask<NextChapterResponseData>
    {
        /// <summary>
        /// Chapter number at which a new season starts.
        /// </summary>
        private const int INITIAL_CHAPTER_NUM = 1;

        private ICommonTaskFactory _commonTaskFactory;
        private ISQLiteCommonTaskFactory _sqLiteCommonTaskFactory;

        /// <summary>
        /// Supplies nextChapterStars, lastSeasonChapterNum and seasonsCount. It is set in Setup,
        /// which throws on null.
        /// </summary>
        private IOptions _options;

        private LoadedData<CurrentInvestigationData> _investigationData;
        private LoadedData<PlayerData> _playerData;
        
        public SQLiteNextChapterTask(
            [NotNull] ISQLiteController controller,
            [NotNull] ISQLiteTableTaskFactory tableTaskFactory,
            [NotNull] ISQLiteCommonTaskFactory sqLiteCommonTaskFactory,
            [NotNull] ICommonTaskFactory commonTaskFactory
        ) : base(controller, tableTaskFactory)
        {
            if (commonTaskFactory == null) {
                throw new ArgumentNullException(nameof(commonTaskFactory));
            }

            if (sqLiteCommonTaskFactory == null) {
                throw new ArgumentNullException(nameof(sqLiteCommonTaskFactory));
            }

            _sqLiteCommonTaskFactory = sqLiteCommonTaskFactory;
            _commonTaskFactory = commonTaskFactory;
        }

        public void Setup([NotNull] IOptions options)
        {
            if (options == null) {
                throw new ArgumentNullException(nameof(options));
            }
            _options = options;

            SetupComplete();
        }

        protected override void DoAddLoad()
        {
            _playerData = AddLoadDataTask(_sqLiteCommonTaskFactory.CreateGetPlayer());
            _investigationData = AddLoadDataTask(tableTaskFactory.CreateLoadInvestigationData(false));
        }

        protected override void DoExecuteMethod()
        {
            var investigationData = _investigationData.value;
            var playerData = _playerData.value;
            
            // Clears the in-memory mission list if there is one. The stored missions are removed
            // by the table task queued below.
            investigationData.activeMissions?.Clear();

            CurrentInvestigationData investigationDataNextChapter;
            var currentSeason = investigationData.season;
            var currentSeasonIndex = currentSeason - 1;
            var options = _options;
            var lastSeasonChapterNum = options.lastSeasonChapterNum;

            // Chapter 0 counts as not yet started, so moving to chapter 1 is free. Any other
            // chapter costs options.nextChapterStars. A cost of 0 or less skips both the star
            // check and the later stars save.
            int cost = (investigationData.chapter != 0) ? options.nextChapterStars : 0;
            if (cost > 0) {
                if (playerData.stars < cost) {
                    FailWith(SQLiteServiceErrorCode.NotEnoughStars,
                        "The user does not have any stars to write-off. Next chapter mission. " +
                        $"Cost: {cost}, current stars: {playerData.stars}",
                        Controller.Localization.Generated.Lang.serviceErrorNotEnoughStarsMsg);
                    return;
                }

                // The deduction only changes the loaded player. It reaches storage through the
                // save queued at the end, so the failures below, which return before that, leave
                // stored stars unchanged.
                playerData.stars -= cost;
            }

            // lastSeasonChapterNum holds the last chapter number of each season at index season -
            // 1. With {5, 7} and seasonsCount 2: season 1 chapter 3 goes to chapter 4, season 1
            // chapter 5 goes to season 2 chapter 1, and season 2 chapter 7 fails with code 16. A
            // chapter above the season's last fails with code 15, and a season with no entry fails
            // with code 17.
            if (currentSeasonIndex < lastSeasonChapterNum.Length) {
                var lastChapterOfSeason = lastSeasonChapterNum[currentSeasonIndex];
                var currentChapter = investigationData.chapter;

                if (currentChapter < lastChapterOfSeason) {
                    // A new record is built instead of editing the loaded one, so season and
                    // chapter are the only fields set on the record that gets saved.
                    investigationDataNextChapter = new CurrentInvestigationData();
                    investigationDataNextChapter.season = investigationData.season;
                    investigationDataNextChapter.chapter = currentChapter + 1;
                }
                else if (currentChapter == lastChapterOfSeason) {
                    var seasonsCount = options.seasonsCount;
                    if (currentSeason < seasonsCount) {
                        investigationDataNextChapter = new CurrentInvestigationData();
                        investigationDataNextChapter.season = currentSeason + 1;
                        investigationDataNextChapter.chapter = INITIAL_CHAPTER_NUM;
                    }
                    else {
                        FailWith(16,
                            "The next season is not exist.",
                            Controller.Localization.Generated.Lang.serviceErrorNextSeasonIsNotExistMsg);
                        return;
                    }
                }
                else {
                    FailWith(15,
                        "The current chapter more than max chapter index.",
                        Controller.Localization.Generated.Lang.serviceErrorChapterMoreThenChaptersCountMsg);
                    return;
                }
            }
            else {
                FailWith(17,
                    "The number of chapters in the current season is unknown.",
                    Controller.Localization.Generated.Lang.serviceErrorChaptersCountIsUnknownMsg);
                return;
            }

            var sequence = _commonTaskFactory.CreateSequence<object>();
            // The removals are queued first, then the new record is saved.
            sequence.Add(tableTaskFactory.CreateRemoveActiveMissions());
            sequence.Add(tableTaskFactory.CreateRemoveInvestigationLog());
            sequence.Add(tableTaskFactory.CreateSaveInvestigationData(investigationDataNextChapter));

            if (cost > 0) {
                sequence.Add(tableTaskFactory.CreateSavePlayerParam(
                    playerData.GetKeyValue(nameof(PlayerData.stars))));
            }

            // The response reports the season and chapter that were just queued for saving.
            ExecuteSaveChildTaskAndComplete(sequence,
                "Save investigation data failed.",
                new NextChapterResponseData {
                    chapter = investigationDataNextChapter.chapter,
                    season = investigationDataNextChapter.season,
                });
        }

        protected override void DoManagedDispose()
        {
            _investigationData = null;
            _playerData = null;
            _options = null;
            _commonTaskFactory = null;
            _sqLiteCommonTaskFactory = null;
        }

        protected override void DoInterrupt()
        {
        }
    }
}
