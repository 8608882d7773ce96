/*
 * Model of a scene save: a dictionary of per-entry save data keyed by name, plus the last save
 * time, the location and the chapter. The constructor creates the dictionary once and exposes it
 * by reference, so callers fill and read it directly. Disposal empties that same dictionary
 * instead of replacing it, and sets the other properties to null or default.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.SceneSave.SaveData;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Model.SceneSave
{
    public class SceneSave : Model, ISceneSave
    {
        public SceneSave()
        {
            _dataByName = new Dictionary<string, IEntrySaveData>();
        }

        #region Properties

        [DisposeMode(DisposeModeType.Empty)]
        private IDictionary<string, IEntrySaveData> _dataByName;
        public IDictionary<string, IEntrySaveData> dataByName => _dataByName;

        public DateTime lastSaveTime { get; set; }
        public ILocation location { get; set; }
        public IChapter chapter { get; set; }

        #endregion Properties

        /// <summary>
        /// A missing chapter or location prints as null instead of having ToString called on it.
        /// </summary>
        public override string ToString() => $"SceneSave{{chapter={chapter?.ToString() ?? "null"}, location={location?.ToString() ?? "null"}, lastSaveTime={lastSaveTime.GetStringRepresentation()}}}";

        #region Dispose

        protected override void DoManagedDispose()
        {
            _dataByName.Clear();
            location = null;
            chapter = null;
            lastSaveTime = default(DateTime);
        }

        #endregion Dispose
    }
}
