/*
 * Serializable scene save: the location uid, the season and chapter numbers as ushort, and the
 * array of persistent items.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.SceneSave.SaveData;

namespace Zalrelor.Sherlock.Game.Model.SceneSave
{
    [Serializable]
    public class SceneSaveData
    {
        public string locationUid;
        public ushort season;
        public ushort chapter;

        public PersistentItem[] items;
    }
}
