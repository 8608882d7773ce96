/*
 * Defines the kinds of recorded gameplay actions and the record kept for one action. The record
 * holds the frame it happened in, the booster and combo types, source and target positions, its
 * kind and one integer of extra data.
 */
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.History;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.History
{
	public enum GameplayGameHistoryActionType
	{
		None,
		SwapApplied,
		BoosterApplied,
		ComboActivated,
		OutOfMovesLeft,
		MovesAdded,
		BonusAdded
	}

	/// <summary>
	/// Because this is a struct, a default instance has type None, frame 0 and every other field at
	/// its default value.
	/// </summary>
	public struct GameplayGameHistoryAction
	{
		public int frame;
		public BoosterType boosterType;
		public ComboType comboType;
		public Position source;
		public Position target;
		public GameplayGameHistoryActionType type;
		public int data;
	}
}
