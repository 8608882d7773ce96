/*
 * Groups input systems as an Entitas feature; its constructor adds none itself.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature
{
    public class InputFeature : Feature
    {
        public InputFeature()
        {
        }
    }
}
