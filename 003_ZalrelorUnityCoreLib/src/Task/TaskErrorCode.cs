/*
 * Error domain and codes that the task code raises; TaskResult counts only INTERRUPTED in this
 * domain as an interruption.
 */
namespace Zalrelor.UnityCoreLib.Task
{
    public static class TaskErrorCode
    {
        public static readonly string domain = "Zalrelor.UnityCoreLib.Tasks";

        public const int UNKNOWN = 0;
        public const int INTERRUPTED = 1;
        public const int USER_CANCELED = 2;
        public const int OUTSIDE_INTERRUPTED = 3;
    }
}
