/*
 * Holds shader names as compile-time string constants: one is built into Unity and two sit under
 * the project's own shader path.
 */
namespace Zalrelor.Sherlock.Game.View.UnityConst
{
    /// <summary>
    /// Перечень шейдеров.
    /// </summary>
    public static class ShaderList
    {
        #region Shipped Sprite's Shaders

        public const string SPRITE_DEFAULT = "Sprites/Default";

        #endregion

        #region My Shaders

        /// <summary>
        /// Shader name for tile walls.
        /// </summary>
        public const string WALL = "Sherlock/TileWall";
        
        /// <summary>
        /// Спрайт с отверстиями.
        /// </summary>
        public const string SPRITE_WITH_HOLES = "Sherlock/UI/SpriteWithHoles";

        #endregion
    }
}
