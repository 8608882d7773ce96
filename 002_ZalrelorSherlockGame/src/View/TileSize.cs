namespace Zalrelor.Sherlock.Game.View
{
    /// <summary>
    /// Тайлы созданы на размер 80% от оригинального размера, чтобы исключить зазор между тайлами при наложении освещения потом.
    /// В большом бэкграунде должны быть удалены лишние отверстия для тайлов, чтобы избежать того же.
    /// </summary>
    public static class TileSize
    {
        /// <summary>
        /// In world units; width is twice the height, which gives the 2:1 iso diamond.
        /// </summary>
        public const float WIDTH = 1.2800f;
        public const float HEIGHT = 0.6400f;
        /// <summary>
        /// Small extra size so tiles overlap slightly and leave no visible gaps; the horizontal
        /// value is twice the vertical one, keeping the 2:1 ratio.
        /// </summary>
        public const float TILE_HORIZONTAL_OVERLAP_OFFSET = 0.02f;
        public const float TILE_VERTICAL_OVERLAP_OFFSET = 0.01f;
    }
}
