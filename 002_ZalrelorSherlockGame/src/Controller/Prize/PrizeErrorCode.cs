/*
 * Error codes and the error domain string under which the prize tasks report failures;
 * ConsumePrizeTask uses INVALID_PRIZE_TYPE for an unknown prize type.
 */
namespace Zalrelor.Sherlock.Game.Controller.Prize
{
    /// <summary>
    /// Prize error code.
    /// </summary>
    public static class PrizeErrorCode
    {
        public const int UNKNOWN = 0;
        public const int INVALID_PRIZE_TYPE = 1;

        public static readonly string domain = "Zalrelor.Sherlock.Prize";
    }
}
