/*
 * Builds gameplay model objects: colour and plain element goals, accumulative bonuses and gameplay
 * sessions. Goals and bonuses are constructed directly, and colour goals and bonuses get an icon
 * sprite from the resource controller. Gameplay instances and their view factory come from the
 * dependency-injection container, and each gameplay is set up before being returned. The resource
 * controller reference is released on managed dispose.
 */
using System;

using JetBrains.Annotations;

using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;
using Zalrelor.Sherlock.Game.Model.Goal.ElementGoal;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Resources;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	public class GameFactory : FactoryByDependencyInjection, IGameFactory
	{
		private IResourceController _resourceController;

		public GameFactory(
			[NotNull] IResourceController resourceController,
			[NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection)
		{
			// A null controller is rejected here, so the icon lookups below need no null check of
			// their own.
			this._resourceController = resourceController ?? throw new ArgumentNullException(nameof(resourceController));
		}

		public IColorElementGoal CreateColorElementGoal(
			ElementColor color,
			int count,
			ElementType elementType = ElementType.Crystal,
			GoalType goalType = GoalType.Collect)
		{
			var goal = new ColorElementGoal(goalType, elementType, color, count);
			// The icon is looked up only after construction because the asset key is derived from
			// the finished goal.
			goal.iconRes = this._resourceController.GetResource<ISprite>(Model.Resources.Asset.GoalIcon(goal));

			return goal;
		}

		public IElementGoal CreateElementGoal(GoalType goalType, ElementType elementType, int count)
		{
			// Plain element goals are returned without an icon, unlike colour goals.
			return new ElementGoal(goalType, elementType, count);
		}

		public IAccumulativeBonus CreateAccumulativeBonus(AccumulativeBonusData data)
		{
			if (data == null)
			{
				throw new ArgumentNullException(nameof(data));
			}

			IAccumulativeBonus bonus;
			try
			{
				bonus = new AccumulativeBonus(data);
			}
			catch (ArgumentException exception)
			{
				throw new ArgumentException("Accumulative bonus data validation failed", nameof(data), exception);
			}

			// The bonus type picks a large-size icon.
			bonus.iconRes = this._resourceController.GetResource<ISprite>(
				Model.Resources.Asset.AccumulativeBonusIcon(data.type, Model.Resources.ImageSize.Large));

			return bonus;
		}

		public IGameplay CreateGameplay(IGameParams gameParams, IGame game, IGameplayTriggerStorage triggerStorage, PlayLevelParams playLevelParams = default(PlayLevelParams))
		{
			IGameplay gameplay = this.Resolve<IGameplay>();

			// The object pool comes from a view factory resolved separately from the container.
			gameplay.Setup(game, gameParams, this.Resolve<IGameplayViewFactory>().gameObjectPool, triggerStorage, playLevelParams);

			return gameplay;
		}

		protected override void DoManagedDispose()
		{
			// Clearing the field drops the factory's reference to the resource controller.
			this._resourceController = null;
		}
	}
}
