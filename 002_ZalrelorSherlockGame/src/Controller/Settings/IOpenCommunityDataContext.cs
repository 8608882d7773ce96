/*
 * Adds one action to the data context: opening a given community. The settings controller
 * implements it.
 */
using Zalrelor.Sherlock.Game.Model.Community;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Window.Settings;

namespace Zalrelor.Sherlock.Game.Controller.Settings
{
	public interface IOpenCommunityDataContext : IDataContext
	{
		void OpenCommunity(ICommunity community);
	}
}
