/*
 * Abstract base for UI hints that carries a serialized sound effect, exposed read-only for whoever
 * shows the hint.
 */
using Zalrelor.Sherlock.Game.Controller.Audio;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Hint
{
    public abstract class UIHint : UIComponent, IUIHint
    {
        [SerializeField]
        protected SoundEffect _sound;

        public SoundEffect sound
        {
            get
            { 
                return _sound;
            }
        }
    }
}
