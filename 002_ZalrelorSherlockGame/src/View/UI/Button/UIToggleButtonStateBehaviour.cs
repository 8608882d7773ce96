/*
 * State behaviour specialised for UIToggleButtonState, adding no members of its own.
 */
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.View.UI.State;

namespace Zalrelor.Sherlock.Game.View.UI.Button
{
    [ExcludeFromCodeCoverage]
    public class UIToggleButtonStateBehaviour : StateBehaviour<UIToggleButtonState>
    {
    }
}
