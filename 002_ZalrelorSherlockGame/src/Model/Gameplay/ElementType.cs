using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Gameplay
{
    /// <summary>
    /// Kind of board element; the numeric values are part of stored level data.
    /// </summary>
    public enum ElementType : int
    {
        None = 0,
        Crystal = 1,
        Combo = 2,
        Random = 3,
        Glass = 4,
        Statuette = 5,
        Space = 6,
        Chain = 7,
        Crate = 8,
        Button = 9,
        Key = 10,
        Ice = 11,
        Conveyor = 12,
        ConveyorPlate = 13,
        Casket = 14,
        Barrier = 15,
        Rock = 16,
    }

	/// <summary>
	/// Расширение для <see cref="ElementType" />.
	/// </summary>
	public static class ElementTypeExtension
	{
		/// <summary>
		/// Получить слой на котором по умолчанию располагается элемент поля
		/// </summary>
		/// <param name="elementType">Тип элемента</param>
		public static ElementLayerType GetLayerType(this ElementType elementType)
		{
			// Element types not listed here map to None. Callers such as IsMainLayer then return
			// false for them.
			switch (elementType)
			{
				case ElementType.Space:
				case ElementType.Conveyor:
				case ElementType.ConveyorPlate:
				case ElementType.Barrier:
					return ElementLayerType.FieldStructure;

				case ElementType.Glass:
				case ElementType.Statuette:
					return ElementLayerType.Substrate;

				case ElementType.Crystal:
				case ElementType.Combo:
				case ElementType.Random:
				case ElementType.Crate:
				case ElementType.Button:
				case ElementType.Key:
				case ElementType.Casket:
				case ElementType.Rock:
					return ElementLayerType.Main;

				case ElementType.Chain:
				case ElementType.Ice:
					return ElementLayerType.Cover;

				default:
				{
					return ElementLayerType.None;
				}
			}
		}

		/// <summary>
		/// Получить название рендера слоя анимаций (Transitions) по типу слоя элемента в котором находится анимация
		/// </summary>
		/// <param name="layer">Тип слоя элемента</param>
		/// <returns>Название рендера</returns>
		[PublicAPI]
		public static string GetAnimationRenderLayerByLayerType(this ElementLayerType layer)
		{
			// None, FieldStructure and any unknown layer share the general animations render
			// layer.
			switch (layer)
			{
				case ElementLayerType.Main:
				{
					return "Gameplay - MainLayer - Effect";
				}
				case ElementLayerType.Substrate:
				{
					return "Gameplay - Substrate - Effect";
				}
				case ElementLayerType.Cover:
				{
					return "Gameplay - Cover - Effect";
				}

				case ElementLayerType.None:
				case ElementLayerType.FieldStructure:
				default:
				{
					return "Gameplay - Animations";
				}
			}
		}

		/// <summary>
		/// Является ли указанный тип главным слоем?
		/// </summary>
		/// <param name="elementType">Тип.</param>
		/// <returns>Результат проверки.</returns>
		public static bool IsMainLayer(this ElementType elementType) => elementType.GetLayerType() == ElementLayerType.Main;

		/// <summary>
		/// Является ли указанный тип покрытием?
		/// </summary>
		/// <param name="elementType">Тип.</param>
		/// <returns>Результат проверки.</returns>
		public static bool IsCoverLayer(this ElementType elementType) => elementType.GetLayerType() == ElementLayerType.Cover;

		/// <summary>
		/// Можно ли закрыть указанный тип элемента заданным элементом-покрытием?
		/// </summary>
		/// <param name="element">Закрываемый тип.</param>
		/// <param name="cover">Тип покрытия.</param>
		/// <returns>Результат проверки.</returns>
		public static bool IsCoverableBy(this ElementType element, ElementType cover) => _coverMatrix.Contains(new Tuple<ElementType, ElementType>(element, cover));

		/// <summary>
		/// Инициализировать матрицу покрытия.
		/// </summary>
		/// <returns>Матрица покрытия.</returns>
		private static ISet<Tuple<ElementType, ElementType>> InitializeCoverMatrix()
		{
			// At present only Crystal can be covered, either by Chain or by Ice. Any other pair
			// returns false.
			var matrix = new HashSet<Tuple<ElementType, ElementType>>();
			// Кристал.
			AddCoverPair(matrix, ElementType.Crystal, ElementType.Chain);
			AddCoverPair(matrix, ElementType.Crystal, ElementType.Ice);

			return matrix;
		}

		/// <summary>
		/// Добавить пару покрытия в матрицу.
		/// </summary>
		/// <param name="matrix">Матрица.</param>
		/// <param name="element">Элемент.</param>
		/// <param name="cover">Покрытие.</param>
		private static void AddCoverPair(ISet<Tuple<ElementType, ElementType>> matrix, ElementType element, ElementType cover)
		{
			var pair = new Tuple<ElementType, ElementType>(element, cover);
			matrix.Add(pair);
		}

		/// <summary>
		/// Матрица покрытия.
		/// </summary>
		private static readonly ISet<Tuple<ElementType, ElementType>> _coverMatrix = InitializeCoverMatrix();
	}
}
