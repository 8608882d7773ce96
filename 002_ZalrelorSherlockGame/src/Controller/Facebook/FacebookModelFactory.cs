/*
 * Creates a new FacebookInfo model on each call; the factory holds no state, so disposal has
 * nothing to release.
 */
using Zalrelor.Sherlock.Game.Model.Facebook;

namespace Zalrelor.Sherlock.Game.Controller.Facebook
{
    public class FacebookModelFactory : Factory, IFacebookModelFactory
    {
        public IFacebookInfo CreateInfo()
        {
            return new FacebookInfo();
        }

        protected override void DoManagedDispose()
        {

        }
    }
}
