using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Support.Extension;
using MoonSharp.Interpreter;

namespace Zalrelor.Sherlock.Game.Model.Location
{
	/// <summary>
	/// Данные локации.
	/// </summary>
	[MoonSharpUserData]
	public class LocationData : IData
	{
		/// <summary>
		/// Уникальный идентификатор.
		/// </summary>
		public string uid { get; set; }
		
		/// <summary>
		/// Список сцен.
		/// </summary>
		public string[] scenes { get; set; }

		/// <inheritdoc />
		public override string ToString()
		{
			// Both fields come straight from data and are not validated here.
			return "LocationData{"
				+ "uid=" + uid
				+ ", scenes=" + scenes.GetStringRepresentation()
				+ "}";
		}
	}
}
