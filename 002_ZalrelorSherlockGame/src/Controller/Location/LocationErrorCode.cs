/*
 * Error codes for the location domain; ChangeLocationTask reports SCENES_NOT_DEFINED under this
 * domain.
 */
namespace Zalrelor.Sherlock.Game.Controller.Location
{
    public static class LocationErrorCode
    {
        public const int UNKNOWN = 0;
        public const int SCENES_NOT_DEFINED = 1;
        
        public static readonly string domain = "Zalrelor.Sherlock.Location";
    }
}
