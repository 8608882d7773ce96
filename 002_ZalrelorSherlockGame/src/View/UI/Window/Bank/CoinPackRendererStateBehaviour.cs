/*
 * State behaviour over CoinPackRendererState, with no members of its own.
 */
using Zalrelor.Sherlock.Game.View.UI.State;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Bank
{
    public class CoinPackRendererStateBehaviour : StateBehaviour<CoinPackRendererState>
    {
    }
}
