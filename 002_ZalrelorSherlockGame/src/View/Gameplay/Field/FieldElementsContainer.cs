/*
 * Component that marks a child object as a field layer container and hands it out as an
 * IGameObject. The wrapper is created on first access and cached until disposal.
 */
using Zalrelor.Sherlock.Game.Component;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Field
{
	public class FieldElementsContainer : DisposableEntityBehaviour, IFieldElementsContainer
	{
		IGameObject _gameObject;

		public override string ToString()
		{
			return "FieldElementsContainer{}";
		}

		public IGameObject gameObjectRef
		{
			get
			{
				if (_gameObject != null)
				{
					return _gameObject;
				}

				// Creates the UnityGameObject wrapper only once. After DoManagedDispose clears it,
				// the next access builds a new one.
				return _gameObject = new UnityGameObject(gameObject);
			}
		}

		protected override void DoManagedDispose()
		{
			_gameObject = null;
		}
	}

	[System.Serializable]
	public class FieldElementsContainerField : SerializableField<FieldElementsContainer, IFieldElementsContainer>
	{
	}
}
