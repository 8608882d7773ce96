/*
 * Base class for the Facebook tasks: it holds the SDK wrapper, tags errors with the Facebook error
 * domain and logs to the Facebook section. Derived tasks set _fbApi in their Setup and use these
 * helpers to gate execution and to turn SDK responses into Error objects. The non-generic
 * FacebookTask fixes the result type to object, which matches the ITask<object> that the factory
 * returns.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Zalrelor.Sherlock.Game.Controller.Facebook
{
    public abstract class FacebookTask<TResultData> : TaskBase<TResultData> where TResultData : class
    {
        //==================================================
        //  Data
        //==================================================
        #region Data

        protected IFacebookApi _fbApi;

        #endregion

        //==================================================
        //  Error constructors
        //==================================================
        #region Error constructors

        protected override string errorDomain
        {
            get { return FacebookErrorCode.domain; }
        }

        #endregion

        //==================================================
        //  Constructor
        //==================================================
        #region Constructor

        protected FacebookTask()
        {

        }

        protected override LogSection defaultLogSection
        {
            get { return LogSection.Facebook; }
        }

        #endregion

        //==================================================
        //  Protected methods
        //==================================================
        #region Protected methods

        protected void FailWithFacebookResponse(
            int errorCode,
            string description,
            ILocalizedString message,
            global::Facebook.Unity.IResult fbResponse
        )
        {
            // A null response is logged as the text null, so building the warning does not depend
            // on having a response.
            var reason = GetReason(fbResponse?.ToString() ?? "null", nameof(FailWithFacebookResponse));
            ULog.Warn(reason);

            System.Console.WriteLine($"FailWithResponse: {fbResponse}");

            // The response is attached under the key parentResponse so that code handling the
            // error can reach the SDK result; the localized message is converted to a string.
            Fail(new Error(
                errorDomain,
                errorCode,
                description,
                message.ToString(),
                null,
                null,
                new Dictionary<string, global::Facebook.Unity.IResult>
                {
                    {"parentResponse", fbResponse}
                }
            ));
        }

        [NotNull]
        [NotEmpty]
        protected string GetResponseErrorDescription([NotNull] global::Facebook.Unity.IResult fbResponse)
        {
            // Cancellation takes precedence over an error, and an error over the raw result; for
            // example, a cancelled response that also has error text yields just Cancelled.
            if (!fbResponse.Cancelled)
            {
                if (fbResponse.Error == null)
                {
                    return "Raw response - " + fbResponse.RawResult;
                }
                return "Error - " + fbResponse.Error;
            }
            return "Cancelled";
        }

        /// <summary>
        /// Fails the task with INITIALIZATION_IS_REQUIRED when the SDK is not initialized, and
        /// returns false so the caller stops.
        /// </summary>
        protected bool CheckIsInitializedOrFail()
        {
            if (_fbApi.isInitialized)
            {
                return true;
            }
            FailWith(
                FacebookErrorCode.domain,
                FacebookErrorCode.INITIALIZATION_IS_REQUIRED,
                "Facebook hasn't been initialized yet!",
                Lang.facebookErrorInitializeIsRequiredMsg
            );
            return false;
        }

        /// <summary>
        /// Returns true only if every required permission appears in the current list. It stops at
        /// the first missing one, logs both lists and returns false without failing the task. An
        /// empty required list yields true. For example, required email,public_profile against
        /// current public_profile returns false after logging both lists.
        /// </summary>
        protected bool CheckRequiredPermissions(IList<string> listRequiredPermissions, IList<string> listCurrentPermissions)
        {
            var countRequiredPermissions = listRequiredPermissions.Count;

            for (var i = 0; i < countRequiredPermissions; ++i)
            {
                var requiredPermission = listRequiredPermissions[i];

                if (listCurrentPermissions.IndexOf(requiredPermission) == -1)
                {
                    ULog.Warn("Check required permissions on init failed. Required: " + string.Join(",", listRequiredPermissions) + ". Current: " + string.Join(",", listCurrentPermissions) + ".");
                    return false;
                }
            }
            return true;
        }

        #endregion
    }

    public abstract class FacebookTask : FacebookTask<object>
    {
        protected FacebookTask()
        {
        }
    }
}
