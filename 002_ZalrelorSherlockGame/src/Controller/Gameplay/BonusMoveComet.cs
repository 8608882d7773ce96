/*
 * A Unity view holding a bonus-move comet's trail and sprite renderers, with default fade time and
 * fly speed.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    public class BonusMoveComet : Zalrelor.Sherlock.Game.View.View
    {
        public TrailRenderer trailRenderer;

        public SpriteRenderer cometRenderer;

        public float fadeTime = 0.5f;

        public float flySpeed = 15;
    }
}
