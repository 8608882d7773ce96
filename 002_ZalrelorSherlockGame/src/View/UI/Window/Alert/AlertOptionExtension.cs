/*
 * Classifies alert outcomes: only Yes and Ok count as accepted, so IsDenied is true for any other
 * value, such as No, Cancel or Close.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Alert
{
    public static class AlertOptionExtension
    {
        public static bool IsAccepted(this AlertOption value)
        {
            switch (value)
            {
                case AlertOption.Yes:
                case AlertOption.Ok:
                    return true;
            }

            return false;
        }

        public static bool IsDenied(this AlertOption value) => !value.IsAccepted();
    }
}
