/*
 * Response payload that holds a saved intermediate game: the scene save as a string, the date it
 * was saved, and the current investigation. The same object serves both as IData and as
 * ISavedGameData.
 */
using System;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Model.Response.Info
{
    public class LoadSavedGameResponseData : IData, ISavedGameData
    {
        /// <summary>
        /// Сохраненная сцена промежуточной игры.
        /// </summary>
        public string sceneSaveData { get; set; }

        /// <summary>
        /// Дата сохранения данных промежуточной игры.
        /// </summary>
        public DateTime sceneSaveDate { get; set; }

        /// <summary>
        /// Расследование.
        /// </summary>
        public CurrentInvestigationData investigation { get; set; }

        /// <summary>
        /// A missing investigation prints as the text null instead of having ToString called on it;
        /// the string and the date are formatted through GetStringRepresentation.
        /// </summary>
        public override string ToString() => $"LoadSavedGameResponseData{{sceneSaveData={sceneSaveData.GetStringRepresentation()}, sceneSaveDate={sceneSaveDate.GetStringRepresentation()}, investigation={investigation?.ToString() ?? "null"}, }}";
    }
}
