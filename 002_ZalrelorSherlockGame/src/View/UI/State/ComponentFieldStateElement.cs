using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.State
{
	/// <summary>
	/// Базовый класс для элементов состояния, которые просто заменяют значения полей у
	/// компонента.
	/// </summary>
	/// <typeparam name="TFieldType">Тип поля, которое заменяется.</typeparam>
	public abstract class ComponentFieldStateElement<TFieldType> : StateElement
    {
		#region Private fields

		[SerializeField, HideInInspector] private TFieldType[] _arrayFields;
        
		#endregion

		#region Private properties

		///  Задать значение поля.
		/// <param name="value">Значение поля для замены.</param>
		protected abstract void SetFieldValue(TFieldType value);

		#endregion

		#region Public methods

		/// <summary>
		/// Treats the state as a single bit flag and uses its bit position as the array index. Flag
		/// 1 uses entry 0, 4 uses entry 2, and 6 uses entry 2 because the log is truncated.
		/// </summary>
		public override void SetState(uint stateFlag)
		{
			base.SetState(stateFlag);
			// When the element is inactive it keeps its current value.
			if (this.isSelfActive)
			{
				// Нулевое значение трактуется как выкл.
				// Если не нулевое, установить значение
				if (_arrayFields != null && stateFlag > 0)
				{
					var index = (int)Mathf.Log(stateFlag, 2);
					// A bit beyond the end of the array leaves the value as it is.
					if (_arrayFields.Length > index)
						SetFieldValue(_arrayFields[index]);
				}
			}
		}

		#endregion
		
        #region Protected methods

        protected override void DoManagedDispose()
        {
	        _arrayFields = null;
	        base.DoManagedDispose();
        }

        #endregion
    }
}
