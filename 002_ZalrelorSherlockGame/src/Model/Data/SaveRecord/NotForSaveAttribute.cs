using System;

namespace Zalrelor.Sherlock.Game.Model.Data.SaveRecord
{
	/// <summary>
	/// Свойство данного класса не следует сохранять через систему сохранений.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class NotForSaveAttribute : Attribute
	{
	}
}
