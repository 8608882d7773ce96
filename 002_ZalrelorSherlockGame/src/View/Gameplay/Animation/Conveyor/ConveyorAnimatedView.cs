/*
 * Drives a conveyor's animated view through three named clips: idle, forward move and inverse
 * move, all played through the base Play. Setup rejects null or empty names and must run first,
 * since before it Idle and Move would pass null to Play.
 */
using Zalrelor.Sherlock.Game.Component.Gameplay.Elements;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Conveyor
{
	public class ConveyorAnimatedView : AnimatedGameElementView, IConveyorAnimatedView
	{
		private string _idleName;
		private string _moveName;
		private string _moveInverseName;
		
		public void Setup(string idleName, string moveName, string moveInverseName)
		{
			if (string.IsNullOrEmpty(idleName)) throw new ArgumentNullOrEmptyException(nameof(idleName), idleName);
			if (string.IsNullOrEmpty(moveName)) throw new ArgumentNullOrEmptyException(nameof(moveName), moveName);
			if (string.IsNullOrEmpty(moveInverseName)) throw new ArgumentNullOrEmptyException(nameof(moveInverseName), moveInverseName);
			
			_idleName = idleName;
			_moveName = moveName;
			_moveInverseName = moveInverseName;
		}
		
		public void Idle()
		{
			Play(_idleName);
		}
		public void Move(bool isInverse = false)
		{
			Play(isInverse ? _moveInverseName : _moveName);
		}
		
		public override string ToString()
		{
			return $"{nameof(ConveyorAnimatedView)}{{}}";
		}
	}
}
