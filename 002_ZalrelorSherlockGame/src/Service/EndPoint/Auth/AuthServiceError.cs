using System;
using Zalrelor.UnityCoreLib.Core.Result;

// ReSharper disable once CheckNamespace
namespace Zalrelor.Sherlock.Game.Service.EndPoint.Auth
{
    /// <summary>
    /// Ошибки при авторизации.
    /// </summary>
    [Obsolete("Попробуем обойтись одним ServiceErrorCode")]
    public class AuthServiceError
    {
        /// <summary>
        /// Error codes used with the domain string below.
        /// </summary>
        public const int UNKNOWN = 0;
        public const int INTERRUPTED = 1;

        public static readonly string domain = "Zalrelor.Sherlock.Service.Auth";
    }
}
