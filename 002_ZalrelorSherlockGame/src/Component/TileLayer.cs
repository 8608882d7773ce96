/*
 * Stores one grid of tile cells as a flat array of ushort values. Each cell packs a sprite index
 * together with horizontal and vertical flip flags. SetTileValue encodes a cell and GetTileValue
 * decodes it, and both go through a row-major indexer. Resize copies the overlapping region into a
 * new array, and the constructor rejects zero dimensions.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component
{
    /// <summary>
    /// Тайловый слой.
    /// </summary>
    [Serializable]
    public struct TileLayer : ITileLayer
    {
        /// <summary>
        /// Flags are packed in decimal: stored value = index + 1, plus 1000 for flipX and plus
        /// 10000 for flipY, with 0 meaning an empty cell.
        /// </summary>
        public const ushort FLIP_Y_MAGNIFY = 10000;
        public const ushort FLIP_X_MAGNIFY = 1000;

        /// <summary>
        /// Смещение п оX.
        /// </summary>
        [SerializeField]
        private ushort _x;

        /// <summary>
        /// Смещение по Y.
        /// </summary>
        [SerializeField]
        private ushort _y;

        /// <summary>
        /// Ширина слоя в тайлах.
        /// </summary>
        [SerializeField]
        private ushort _width;

        /// <summary>
        /// Высота слоя в тайлах.
        /// </summary>
        [SerializeField]
        private ushort _height;

        /// <summary>
        /// Тайлы.
        /// </summary>
        [SerializeField]
        private ushort[] _tiles;

        /// <summary>
        /// Смещение п оX.
        /// </summary>
        public ushort x
        {
            get { return _x; }
        }

        /// <summary>
        /// Смещение по Y.
        /// </summary>
        public ushort y
        {
            get { return _y; }
        }

        /// <summary>
        /// Ширина слоя в тайлах.
        /// </summary>
        public ushort width
        {
            get { return _width; }
        }

        /// <summary>
        /// Высота слоя в тайлах.
        /// </summary>
        public ushort height
        {
            get { return _height; }
        }

        /// <summary>
        /// A default-constructed struct bypasses these checks and has zero size and a null tile
        /// array.
        /// </summary>
        public TileLayer(ushort width, ushort height, ushort x = 0, ushort y = 0)
        {
            if (width == 0)
                throw new ArgumentOutOfRangeException("width", width, null);
            if (height == 0)
                throw new ArgumentOutOfRangeException("height", height, null);

            _x = x;
            _y = y;
            _width = width;
            _height = height;

            // Every cell starts at 0, which means empty.
            _tiles = new ushort[width * height];
        }

        public void Resize(ushort w, ushort h)
        {
            if (w == 0)
                throw new ArgumentOutOfRangeException("w", w, null);
            if (h == 0)
                throw new ArgumentOutOfRangeException("h", h, null);
            // Resizing to the same size throws instead of doing nothing.
            if (_width == w && _height == h)
                throw new ArgumentException("Attempt to resize with the same size!");

            var oldW = _width;
            var oldH = _height;

            var tiles = new ushort[w * h];
            for (var y = 0; y < h; y++)
            {
                if (y < oldH)
                    for (var x = 0; x < w; x++)
                    {
                        if (x < oldW)
                            tiles[y * w + x] = this[y, x];
                    }
            }

            // Because this is a struct, the new array and size are set only on the instance that
            // Resize was called on.
            _tiles = tiles;
            _width = w;
            _height = h;
        }

        /// <summary>
        /// Устанавливает значения для тайла.
        /// </summary>
        /// <param name="tx"></param>
        /// <param name="ty"></param>
        /// <param name="index"></param>
        /// <param name="flipX"></param>
        /// <param name="flipY"></param>
        public void SetTileValue(int tx, int ty, int index, bool flipX = false, bool flipY = false)
        {
            if (ty < 0 || ty >= _height)
                throw new ArgumentException("ty less then zero or greater then layer height.", "ty");
            if (tx < 0 || tx >= _width)
                throw new ArgumentException("tx less then zero or greater then layer width.", "tx");
            // Indices of 1000 or more would collide with the flipX flag when decoded.
            if (index >= FLIP_X_MAGNIFY)
                throw new ArgumentException("index greate then " + FLIP_X_MAGNIFY, "index");

            if (index >= 0)
            {
                // Example: index 5 with both flips gives 5 + 1000 + 10000 = 11005, which is stored
                // as 11006; the largest possible value is 12000, which fits in a ushort.
                if (flipX) index += FLIP_X_MAGNIFY;
                if (flipY) index += FLIP_Y_MAGNIFY;
            }
            else
            {
                // Any negative index collapses to -1 and its flags are dropped, so the cell is
                // stored as 0, the empty cell.
                index = -1;
            }

            this[ty, tx] = (ushort) (index + 1); // сдвигаем, 0 - пустой тайл
        }

        /// <summary>
        /// Возвращает значения тайла.
        /// </summary>
        /// <param name="tx"></param>
        /// <param name="ty"></param>
        /// <param name="index"></param>
        /// <param name="flipX"></param>
        /// <param name="flipY"></param>
        public void GetTileValue(int tx, int ty, out int index, out bool flipX, out bool flipY)
        {
            if (ty < 0 || ty >= _height)
                throw new ArgumentException("ty less then zero or greater then layer height.", "ty");
            if (tx < 0 || tx >= _width)
                throw new ArgumentException("tx less then zero or greater then layer width.", "tx");

            var val = this[ty, tx];

            // Flags are removed largest first using strict comparisons: 11006 becomes 1006 with
            // flipY, then 6 with flipX, giving index 5. A stored 1000 (index 999 with no flips)
            // stays unflagged.
            if (val > FLIP_Y_MAGNIFY)
            {
                val -= FLIP_Y_MAGNIFY;
                flipY = true;
            }
            else
                flipY = false;

            if (val > FLIP_X_MAGNIFY)
            {
                val -= FLIP_X_MAGNIFY;
                flipX = true;
            }
            else
                flipX = false;

            // An empty cell (0) gives index -1 with both flags false.
            index = val - 1;
        }

        /// <summary>
        /// Row-major access: with width 4, cell (y 2, x 1) is element 9. Only the array itself
        /// checks bounds, so an x past the width wraps into the next row.
        /// </summary>
        public ushort this[int tileY, int tileX]
        {
            get { return _tiles[tileY * _width + tileX]; }
            set { _tiles[tileY * _width + tileX] = value; }
        }
    }
}
