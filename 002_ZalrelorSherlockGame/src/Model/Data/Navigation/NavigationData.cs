using System;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Model.Data.Navigation
{
	/// <summary>
	/// Данные о навигации в локации.
	/// </summary>
	[Serializable]
	public class NavigationData : IData
	{
		/// <summary>
		/// Делитель стороны тайла.
		/// </summary>
		[SerializeField, Header("Делитель размера стороны тайла"), Range(1, 5)]
		private int _divider = 1;
		
		/// <summary>
		/// Sizes are in tiles; the walkable grid is sizeX*divider by sizeY*divider cells.
		/// </summary>
		[SerializeField, Header("Глубина карты в тайлах")]
		private int _sizeX;
		
		[SerializeField, Header("Ширина карты в тайлах")]
		private int _sizeY;
		
		/// <summary>
		/// Flat row-major storage, one byte per cell, 1 meaning walkable.
		/// </summary>
		[SerializeField, HideInInspector]
		private byte[] _gridArray;

		/// <summary>
		/// Cached node grid; built on first read of grid and kept in step by SetData.
		/// </summary>
		private PathNodeData[,] _toArray;
		private bool _defaultWalkable = true;

		/// <summary>
		/// Задает глубину карты в тайлах.
		/// </summary>
		public int sizeX { get => _sizeX; set { if (value != _sizeX) Resize(value, _sizeY, _divider); } }

		/// <summary>
		/// Задает ширину карты в тайлах.
		/// </summary>
		public int sizeY { get => _sizeY; set { if (value != _sizeY) Resize(_sizeX, value, _divider); } }
		
		/// <inheritdoc cref="_divider"/>
		public int divider { get => _divider; set { if (value != _divider) Resize(_sizeX, _sizeY, value); } }

		private void Resize(int newSizeX, int newSizeY, int newDivider)
		{
			var oldArray = _gridArray;
			var oldDivider = _divider;
			var oldWidth = _sizeX * _divider;
			var oldHeight = _sizeY * _divider;
			_sizeX = newSizeX;
			_sizeY = newSizeY;
			_divider = newDivider;
			_toArray = null;
			if (oldArray == null) return;

			_gridArray = CreateGridArray();
			// Each new cell takes the old cell at the same spot of the map, so a divider change keeps
			// the walkability of every tile.
			for (var y = 0; y < _sizeY * _divider; y++)
				for (var x = 0; x < _sizeX * _divider; x++)
				{
					var oldX = x * oldDivider / _divider;
					var oldY = y * oldDivider / _divider;
					if (oldX < oldWidth && oldY < oldHeight) this[x, y] = oldArray[oldY * oldWidth + oldX] == 1;
				}
		}
		
		/// <summary>
		/// Сетка узлов навигации.
		/// </summary>
		public PathNodeData[,] grid
		{			
			get
			{
				if (_toArray != null) return _toArray;

				_toArray = ToArray();
				return _toArray;
			}
			set => SetArray(value);
		}
		
		/// <summary>
		/// Установить возможность прохода по тайлу.
		/// </summary>
		/// <param name="x">Координата x тайла.</param>
		/// <param name="y">Координата y тайла.</param>
		/// <param name="walkable">Признак, что по тайлу можно ходить.</param>
		public void SetData(int x, int y, bool walkable)
		{
			// The byte array is created lazily on the first write, sized from the current sizes
			// and divider.
			if (_gridArray == null) _gridArray = CreateGridArray();

			this[x, y] = walkable;
			// The cached grid is updated too, so grid reads agree with the bytes without a
			// rebuild.
			if (_toArray != null) _toArray[x, y].walkable = walkable;
		}

		private byte[] CreateGridArray()
		{
			// With sizeX 4, sizeY 3 and divider 2 this gives 4*3*2*2 = 48 cells.
			var aSize = _sizeX * _sizeY * _divider * _divider;
			var newArr = new byte[aSize];
			for (var i = 0; i < aSize; i++) newArr[i] = (byte)(_defaultWalkable ? 1 : 0);
			return newArr;
		}
		
		private bool this[int tileX, int tileY]
		{
			get
			{
				// Если других данных нет, то у всех тайлов такой же режим.
				if (_gridArray == null) return _defaultWalkable;
				
				// Row width is sizeX*divider; with sizeX 4, divider 2, cell (3,1) is at 1*8+3 =
				// 11.
				return _gridArray[tileY * _sizeX * _divider + tileX] == 1;
			}

			// The setter needs _gridArray to exist; callers create it first.
			set => _gridArray[tileY * _sizeX * _divider + tileX] = (byte)(value ? 1 : 0);
		}

		private PathNodeData[,] ToArray()
		{
			// Dimensions are in cells, not tiles: each tile is split divider times per side.
			var walablesX = _sizeX * _divider;
			var walablesY = _sizeY * _divider;
			var grid = new PathNodeData[walablesX, walablesY];
			for (var x = 0; x < walablesX; x++)
				for (var y = 0; y < walablesY; y++)
					grid[x, y] = new PathNodeData(x, y, this[x, y]);
			return grid;
		}

		private void SetArray(PathNodeData[,] value)
		{
			if (value != null)
			{
				var walablesX = value.GetLength(0);
				var walablesY = value.GetLength(1);
				// Always rebuilt from the current sizes, so the bytes are reset to the default
				// before copying.
				_gridArray = CreateGridArray();
				for (var x = 0; x < walablesX; x++)
				{
					for (var y = 0; y < walablesY; y++)
					{
						// A missing node is logged and stored as the default walkability instead
						// of failing.
						if (value[x, y] == null)
						{
							UnityEngine.Debug.LogError($"Node in ({x},{y}) is null");
							this[x, y] = _defaultWalkable;
							continue;
						}

						this[x, y] = value[x, y].walkable;
					}
				}
			}

			// The given array becomes the cache as is, so later edits to its nodes bypass the byte
			// array.
			_toArray = value;
		}
	}
}
