/*
 * A Flags enum, so Common and Active can combine into 3.
 */
using System;

namespace Zalrelor.Sherlock.Game.View.UI.Button
{
  [Flags]
  public enum UIToggleButtonState
  {
    None = 0,

    Common = 1,

    Active = 2
  }
}
