/*
 * Holds a single string constant naming the scene view.
 */
namespace Zalrelor.Sherlock.Game.View.Scene
{
    public class SceneViewName
    {
        public const string SCENE_VIEW = "SceneView";
    }
}
