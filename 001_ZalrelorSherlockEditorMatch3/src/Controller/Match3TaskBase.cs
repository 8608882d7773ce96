/*
 * Base for editor tasks: their errors use the editor domain from Match3ErrorCode, and FailWith
 * takes a plain description, using it as both the error text and the localized text. The
 * non-generic form fixes the result type to object.
 */
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.UnityCoreLib.Core.Error;

namespace Zalrelor.Sherlock.Editor.Match3.Controller
{
    public abstract class Match3TaskBase<T> : TaskBase<T>
    {
        protected override string errorDomain
        {
            get { return Match3ErrorCode.domain; }
        }

        protected void FailWith(int errorCode, string description, IError parentError = null)
        {
            // The same string serves as the description and as the text wrapped in
            // LocalizedString.
            FailWith(errorCode, description, new LocalizedString(description), parentError: parentError);
        }
    }

    public abstract class Match3TaskBase : Match3TaskBase<object>
    {
    }
}
