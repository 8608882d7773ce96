using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support
{
	/// <summary>
	/// Нода пути падения
	/// </summary>
	public struct FallingPathNode
	{
		/// <summary>
		/// Позиция ноды
		/// </summary>
		public Position pos;
		
		/// <summary>
		/// Задержка перед движением
		/// </summary>
		public int delay;

		public override string ToString()
		{
			// The delay is printed only when positive, for example "delay: 2, " followed by the
			// position, or the position alone for zero.
			return $"{(delay > 0 ? $"delay: {delay}, " : string.Empty)}{pos}";
		}
	}
}
