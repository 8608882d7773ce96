/*
 * Picks the prefab asset for a gameplay entity from its element type and spawns it through the
 * view factory at (0, elementFallVerticalOffset) under the given parent. It then links the spawned
 * object to the entity's view data through the object manager.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using JetBrains.Annotations;
using System;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	public static class GameplayViewFactoryExtension
	{
		/// <summary>
		/// Возвращает представление элемента поля.
		/// </summary>
		/// <param name="viewFactory">Фабрика представлений геймплея.</param>
		/// <param name="objectManager">Менеджер игровых объектов.</param>
		/// <param name="fieldView">Представление поля.</param>
		/// <param name="parent">Родительский игровой объект.</param>
		/// <param name="viewContext">View-контекст.</param>
		/// <param name="entity">Данные геймплея.</param>
		/// <param name="viewEntity">Данные отображения.</param>
		public static IGameObject GetElementView([NotNull] this IGameplayViewFactory viewFactory, [NotNull] IObjectManager objectManager, IFieldView fieldView, IGameObject parent, ViewContext viewContext, GameEntity entity, ViewEntity viewEntity)
		{
			if (viewFactory == null)
			{
				throw new ArgumentNullException(nameof(viewFactory));
			}
			if (objectManager == null)
			{
				throw new ArgumentNullException(nameof(objectManager));
			}

			IAsset asset;
			var type = entity.GetElementType();
			// When the element type is the enum's default value and the entity has a conveyor
			// cell, the conveyor asset is used instead.
			if (type == default && entity.hasConveyorCell)
			{
				type = ElementType.Conveyor;
			}

			switch (type)
			{
				case ElementType.Crystal:
				case ElementType.Random:
				case ElementType.Glass:
				case ElementType.Statuette:
				case ElementType.Space:
				case ElementType.Chain:
				case ElementType.Crate:
				case ElementType.Button:
				case ElementType.Key:
				case ElementType.Ice:
				case ElementType.Conveyor:
				case ElementType.ConveyorPlate:
				case ElementType.Casket:
				case ElementType.Barrier:
				case ElementType.Rock:
					asset = Asset.GameplayElement(type);
					break;
				// Combo elements choose their asset by combo type rather than element type, so
				// each combo kind can map to its own prefab.
				case ElementType.Combo:
					asset = Asset.GameplayElement(entity.GetComboType());
					break;
				// Any element type not listed above throws here instead of spawning a view.
				default:
					throw new ArgumentException("Not processed element type " + type);
			}
			// fieldView, entity and viewEntity are used without null checks, so callers must
			// supply them.
			var result = viewFactory.GetElementView(asset, parent, new Vector3(0, fieldView.elementFallVerticalOffset));

			//Связываем с данными отображения
			objectManager.Link(result, viewEntity, viewContext);

			return result;
		}
	}
}
