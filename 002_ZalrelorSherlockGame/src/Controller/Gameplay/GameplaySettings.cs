using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Support.DataStructure;
using System;
using UnityEngine;
using Range = Zalrelor.Sherlock.Support.DataStructure.Range;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	/// <summary>
	/// Общие настройки миниигры.
	/// </summary>
	public static class GameplaySettings
	{
		/// <summary>
		/// Максимальная ширина.
		/// </summary>
		public const int MAX_WIDTH = 12;
		/// <summary>
		/// Максимальнай высота.
		/// </summary>
		public const int MAX_HEIGHT = 9;
		/// <summary>
		/// Кол-во жизней у шкатулки
		/// </summary>
		public const int CASKET_LIVES = 3;
		/// <summary>
		/// Радиус взрыва динамита при взрыве динамита
		/// </summary>
		public const int DYNAMITE_DYNAMITE_RADIUS = 5;
		/// <summary>
		/// Радиус взрыва бомбы при взрыве бомбы
		/// </summary>
		public const int BOMB_BOMB_RADIUS = 3;
		/// <summary>
		/// Радиус взрыва бомбы при взрыве динамита
		/// </summary>
		public const int BOMB_DYNAMITE_RADIUS = 4;
		/// <summary>
		/// Толщина линии при сгорании линии
		/// </summary>
		public const int LINE_LINE_THICKNESS = 1;
		/// <summary>
		/// Толщина линии при взрыве бомбы
		/// </summary>
		public const int LINE_BOMB_THICKNESS = 3;
		/// <summary>
		/// Радиус линии при взрыве бомбы
		/// </summary>
		public const int LINE_BOMB_RADIUS = LINE_LINE_THICKNESS;
		/// <summary>
		/// Радиус линии при взрыве динамита
		/// </summary>
		public const int LINE_DYNAMITE_RADIUS = 4;
		/// <summary>
		/// Толщина линии при взрыве динамита
		/// </summary>
		public const int LINE_DYNAMITE_THICKNESS = 3;
		/// <summary>
		/// Множитель комбо-комбо
		/// </summary>
		public const int SUPERCOMBO_MULTIPLIER = 2;

		/// <summary>
		/// Типы элементов, отображающиеся в цели
		/// </summary>
		public static readonly ElementType[] goalTypes = new ElementType[]{
				ElementType.Crystal,
				ElementType.Crate,
				ElementType.Button,
				ElementType.Glass,
				ElementType.Statuette,
				ElementType.Key,
				ElementType.Ice,
				ElementType.Rock,
			};
		/// <summary>
		/// Размеры статуэток
		/// </summary>
		public static readonly Vector2Int[] statuetteSizes = new Vector2Int[]{
				new Vector2Int(1, 2),
				new Vector2Int(2, 4),
				new Vector2Int(3, 6),
			};
		/// <summary>
		/// Возможные значения жизней ящика
		/// </summary>
		public static readonly Range crateLives = new Range(1, 2);
		/// <summary>
		/// Возможные значения жизней камня
		/// </summary>
		public static readonly Range rockLives = new Range(1, 2);
		/// <summary>
		/// Возможные значения жизней стекла
		/// </summary>
		public static readonly Range glassLives = new Range(1, 2);
		/// <summary>
		/// Возможные значения жизней цепи
		/// </summary>
		public static readonly Range chainLives = new Range(1, 3);
		/// <summary>
		/// Возможные значения жизней льда
		/// </summary>
		public static readonly Range iceLives = new Range(1, 3);
		/// <summary>
		/// Возможные значения количества кристаллов у шкатулки
		/// </summary>
		public static readonly Range casketCrystals = new Range(4, 6);
	}
}
