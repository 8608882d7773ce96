/*
 * Serializable navigation grid node with integer coordinates and a walkable flag, usable as a
 * SettlersEngine path node through IPathNode.
 */
using System;
using SettlersEngine;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Model.Data.Navigation
{
	[Serializable]
	public class PathNodeData : IPathNode<UnityEngine.Object>, IData
	{
		[SerializeField]
		private bool _walkable;

		[SerializeField]
		private int _x;

		[SerializeField]
		private int _y;
		
		public PathNodeData(int x, int y, bool walkable = true)
		{
			_x = x;
			_y = y;
			_walkable = walkable;
		}
		
		/// <inheritdoc />
		public bool walkable
		{
			get => _walkable;
			set => _walkable = value;
		}

		/// <summary>
		/// Кордината по длине.
		/// </summary>
		public int x
		{
			get => _x;
			set => _x = value;
		}

		/// <summary>
		/// Кордината по высоте.
		/// </summary>
		public int y
		{
			get => _y;
			set => _y = value;
		}
		
		/// <summary>
		/// Builds a new Vector2 from the integer coordinates on each read, e.g. x=3, y=5 gives (3,
		/// 5).
		/// </summary>
		public Vector2 position => new Vector2(_x, _y);
		
		/// <inheritdoc />
		public bool IsWalkable(UnityEngine.Object unused)
		{
			// The context argument is ignored; walkability depends only on the stored flag.
			return _walkable;
		}

		/// <inheritdoc />
		public override string ToString()
		{
			return $"{nameof(PathNodeData)}{{{nameof(x)}={x}, {nameof(y)}={y}," +
			       $"{nameof(walkable)}={walkable}}}";
		}
	}
}
