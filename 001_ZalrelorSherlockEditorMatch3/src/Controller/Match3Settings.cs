using System;

namespace Zalrelor.Sherlock.Editor.Match3.Controller
{
    public class Match3Settings
    {
        /// <summary>
        /// Null means no seed has been set.
        /// </summary>
        public Int32? seed = null;

        /// <summary>
        /// The level to play; 1 is the first.
        /// </summary>
        public int level = 1;
    }
}
