/*
 * One part of a partial data class for a comics page, holding the optional balloon array and
 * formatting it via GetStringRepresentation.
 */
using System;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Model.Comics
{
    public partial class OriginComicsPageData : IData
    {
#pragma warning disable 0649
        public ComicsBalloonData[]? balloons;
#pragma warning restore 0649

        /// <inheritdoc />
        public override string ToString()
        {
            return $@"OriginComicsPageData{{balloons={balloons.GetStringRepresentation()}}}";
        }
    }
}
