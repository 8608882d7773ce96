/*
 * Builds entity animation models; each call returns a new EntityAnimation from the given uid,
 * variant and constant flag, and disposal has nothing to release.
 */
using Zalrelor.Sherlock.Game.Model.Animation;

namespace Zalrelor.Sherlock.Game.Controller.Animation
{
    public class AnimationModelFactory : Factory, IAnimationModelFactory
    {
        public IEntityAnimation CreateAnimation(string uid, string variant, bool isConst = false)
        {
            return new EntityAnimation(uid, variant, isConst);
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
