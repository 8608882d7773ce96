using System;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.UI.Cover
{
    /// <summary>
    /// Поле на основе <see cref="VideoCover" />.
    /// </summary>
    [Serializable]
    public class VideoCoverField : SerializableField<VideoCover, IVideoCover>
    {
        /// <summary>
        /// Serializable field that exposes a VideoCover.
        /// </summary>
        public VideoCoverField()
        {
        }
    }
}
